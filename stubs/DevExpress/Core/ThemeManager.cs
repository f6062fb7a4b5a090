// Stand-in for the DevExpress WPF controls: DevExpress.Xpf.Core.ThemeManager, which names the theme
// an element and its children are drawn with.
using System.Windows;

namespace DevExpress.Xpf.Core
{
    public static class ThemeManager
    {
        /// <summary>
        /// Inherited down the element tree, as the theme applies to the whole subtree.
        /// </summary>
        public static readonly DependencyProperty ThemeNameProperty =
            DependencyProperty.RegisterAttached("ThemeName", typeof(string), typeof(ThemeManager),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetThemeName(DependencyObject element, string themeName)
        {
            element.SetValue(ThemeNameProperty, themeName);
        }
    }
}
