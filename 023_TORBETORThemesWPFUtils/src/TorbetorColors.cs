/*
 * Collects resource key names for colors, gradients and the window background brush in one place.
 * Code that looks up resources can reference these fields instead of repeating string literals.
 */
namespace TORBETOR.Themes.WPF.Utils
{
    public static class TorbetorColors
    {
        /// <summary>
        /// These are mutable static fields rather than constants, so an assignment anywhere changes
        /// the key for every later lookup.
        /// </summary>
        public static string FontColorKey = "FontColor";
        public static string SelectedFontColorKey = "SelectedFontColor";
        public static string BlackColorKey = "BlackColor";
        public static string WhiteColorKey = "WhiteColor";
        /// <summary>
        /// The gray keys jump from 01 to 03, so no field exists for GrayColor02.
        /// </summary>
        public static string GrayColor01Key = "GrayColor01";
        public static string GrayColor03Key = "GrayColor03";
        public static string GrayColor04Key = "GrayColor04";
        public static string GrayColor05Key = "GrayColor05";
        public static string MainColorKey = "MainColor";
        public static string MainColor01Key = "MainColor01";
        public static string MainColor02Key = "MainColor02";
        public static string ValidColorKey = "ValidColor";
        public static string WarningColorKey = "WarningColor";
        public static string ErrorColorKey = "ErrorColor";

        public static string GrayGradient01Key = "GrayGradient01";
        public static string GrayGradient02Key = "GrayGradient02";
        public static string GrayGradient03Key = "GrayGradient03";
        public static string MainColorGradient01Key = "MainColorGradient01";
        public static string MainColorGradient02Key = "MainColorGradient02";
        public static string ValidGradientKey = "ValidGradient";
        public static string WarningGradientKey = "WarningGradient";
        public static string ErrorGradientKey = "ErrorGradient";

        /// <summary>
        /// A lookup through this key succeeds only if the loaded theme dictionary defines a
        /// resource under exactly this name.
        /// </summary>
        public static string WindowBgBrushKey = "WindowBgBrush";
    }
}
