/*
 * Switches the application-wide theme by swapping a merged resource dictionary in
 * Application.Current.Resources. The attached Theme property's change callback and the public
 * ApplyTheme both lead to the private ApplyTheme. That method first removes every merged
 * ThemeResourceDictionary and then, unless None is chosen, merges the XAML file named after the
 * enum value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TORBETOR.Themes.WPF.Utils
{
    public class ThemeManager
    {
        public enum ThemeType
        {
            None,
            DarkBlue,
            LightBlue
        }

        /// <summary>
        /// Setting this on any element retheme the whole application, and assigning None while it
        /// is already None raises no callback.
        /// </summary>
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached(
            "Theme",
            typeof(ThemeType),
            typeof(ThemeManager),
            new FrameworkPropertyMetadata(ThemeType.None, OnThemeChanged));

        public static ThemeType GetTheme(DependencyObject d) => (ThemeType)d.GetValue(ThemeProperty);

        public static void SetTheme(DependencyObject d, ThemeType value) => d.SetValue(ThemeProperty, value);

        private static void OnThemeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ThemeType theme = (ThemeType)e.NewValue;
            ApplyTheme(theme, Application.Current.Resources);
        }

        public static void ApplyTheme(ThemeType theme)
        {
            ApplyTheme(theme, Application.Current.Resources);
        }

        private static void ApplyTheme(ThemeType theme, ResourceDictionary resources)
        {
            // Removing first keeps repeated calls from stacking theme dictionaries.
            RemoveThemes(resources);

            if (theme == ThemeType.None)
            {
                return;
            }

            AddTheme(theme, resources);
        }

        private static void AddTheme(ThemeType theme, ResourceDictionary resources)
        {
            // For DarkBlue this gives /TORBETOR.Themes.WPF;component/Themes/DarkBlue.xaml, so
            // renaming an enum member changes the file looked up.
            var uri = new Uri($"/TORBETOR.Themes.WPF;component/Themes/{theme}.xaml", UriKind.Relative);
            var themeDictionary = new ThemeResourceDictionary { Source = uri };

            resources.MergedDictionaries.Add(themeDictionary);
        }

        private static void RemoveThemes(ResourceDictionary resources)
        {
            // Copied to a list first because removing from MergedDictionaries while enumerating it
            // would throw.
            var oldDictionaries = resources.MergedDictionaries
                .OfType<ThemeResourceDictionary>()
                .Select(dictionary => dictionary)
                .ToList();

            foreach (var olddictionary in oldDictionaries)
            {
                resources.MergedDictionaries.Remove(olddictionary);
            }
        }
    }
}
