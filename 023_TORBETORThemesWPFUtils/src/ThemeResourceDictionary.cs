/*
 * Empty marker type that lets ThemeManager find its own merged dictionaries.
 */
using System.Windows;

namespace TORBETOR.Themes.WPF.Utils
{
    public class ThemeResourceDictionary : ResourceDictionary
    {

    }
}
