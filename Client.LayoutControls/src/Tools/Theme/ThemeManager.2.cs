/*
 * Builds the application's resources from resource dictionaries in several assemblies. LoadTheme
 * merges Themes/Generic.xaml from each listed assembly that can be loaded. The static constructor
 * creates one dictionary per colour scheme, and SetColorScheme swaps the active scheme's
 * dictionary in and out of the application's merged dictionaries. Classic is represented by having
 * no scheme dictionary merged. Chart dictionaries are created on demand and cached per scheme and
 * style index, and ColorSchemeChanged tells listeners when the scheme differs from the previous
 * one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.Theme
{
    public static class ThemeManager
    {
        /// <summary>
        /// The names after Gray are other names of the schemes above them: the dark look is the
        /// Classic one (main style 0, the classic chart style numbers, the classic palette as it
        /// is), the light look the White one, and Default the scheme that stands when none is set.
        /// Each scheme's dictionaries are named after its first name.
        /// </summary>
        public enum ColorSchemeName
        {
            Classic = 0, White = 1, Gray = 2,
            Default = Classic, DarkBlue = Classic, Dark = Classic, Light = White
        }

        /// <summary>
        /// Filled by the static constructor with one entry per enum value. Each scheme therefore
        /// needs Themes/ColorSchemes/&lt;name&gt;/&lt;name&gt;.xaml under its first name, for
        /// example Themes/ColorSchemes/White/White.xaml.
        /// </summary>
        private static readonly Dictionary<ColorSchemeName, ResourceDictionary> LoadedColorSchemes =
            new Dictionary<ColorSchemeName, ResourceDictionary>();

        /// <summary>
        /// Null while Classic is in effect; Item2 is the dictionary currently merged into the
        /// application's resources.
        /// </summary>
        private static Tuple<ColorSchemeName, ResourceDictionary> _currentColorScheme;

        public static ColorSchemeName CurrentColorScheme
        {
            get
            {
                if (_currentColorScheme == null)
                {
                    return ColorSchemeName.Classic;
                }
                return _currentColorScheme.Item1;
            }
        }

        static ThemeManager()
        {
            LoadColorSchemes();
        }

        public static void SetApplicationTheme()
        {
            LoadTheme();
        }

        public static void SetColorScheme(ColorSchemeName name)
        {
            SetColorSchemeInternal(name);
        }

        private static void SetColorSchemeInternal(ColorSchemeName name)
        {
            bool isChanged;
            // Decided before the current scheme is cleared, and since Classic leaves the tuple
            // null, a call with Classic always counts as a change. With White current, a call with
            // Gray removes White's dictionary, adds Gray's and raises the event. Calling White
            // again while White is current removes and re-adds the dictionary with no event.
            if (_currentColorScheme == null)
            {
                isChanged = true;
            }
            else
            {
                isChanged = name != _currentColorScheme.Item1;
            }
            if (_currentColorScheme != null)
            {
                Application.Current.Resources.MergedDictionaries.Remove(_currentColorScheme.Item2);
                _currentColorScheme = null;
            }
			// For Classic no scheme dictionary stays merged, only the theme dictionaries.
			if (name != ColorSchemeName.Classic)
			{
			    _currentColorScheme = new Tuple<ColorSchemeName, ResourceDictionary>(name,
			        LoadedColorSchemes[name]);
			    Application.Current.Resources.MergedDictionaries.Add(_currentColorScheme.Item2); 
			}

            // The sender is null because the event is static.
            if (isChanged && ColorSchemeChanged != null)
            {
                ColorSchemeChanged(null, EventArgs.Empty);
            }
        }

        private static readonly Dictionary<Tuple<ColorSchemeName, int>, ResourceDictionary> LoadedChartColorSchemes =
            new Dictionary<Tuple<ColorSchemeName, int>, ResourceDictionary>();

        /// <summary>
        /// Cached by scheme and style index. Classic with 2 loads Themes/Classic2.xaml, and a later
        /// call for Classic with 3 loads Themes/Classic3.xaml.
        /// </summary>
        public static ResourceDictionary GetChartColorSchemeResources(
            ColorSchemeName colorScheme, int styleIndex)
        {
            ResourceDictionary resourceDictionary;
            // Tuple compares by value, so a repeated scheme and index pair returns the cached
            // dictionary.
            if (LoadedChartColorSchemes.TryGetValue(Tuple.Create(colorScheme, styleIndex), out resourceDictionary))
            {
                return resourceDictionary;
            }
            resourceDictionary = new ResourceDictionary
            {
                Source =
                    new Uri("pack://application:,,,/Client.Chart;component/Themes/" +
                            GetSchemeName(colorScheme) + styleIndex +
                            ".xaml")
            };
            LoadedChartColorSchemes.Add(Tuple.Create(colorScheme, styleIndex), resourceDictionary);
            return resourceDictionary;
        }

        public static object GetResource(string key, ColorSchemeName theme)
        {
            // Looks up a component key built from the ColorScheme type and the string in the
            // scheme's preloaded dictionary, so the XAML has to declare its resources under
            // matching ComponentResourceKeys. Aliases such as Dark use the Classic dictionary.
            return LoadedColorSchemes[theme][new ComponentResourceKey(typeof(ColorScheme), key)];
        }

        public static event EventHandler ColorSchemeChanged;

        public static bool IsInDesignMode
        {
            get
            {
                // Reads the property's metadata default for DependencyObject instead of asking an
                // element, so no instance is needed.
                return (bool)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty,
                    typeof(DependencyObject)).Metadata.DefaultValue;
            }
        }

        private static IEnumerable<string> GetThemeAssemblyNames()
        {
            return new[] {
				"Client.LayoutControls",
				"Client.UIX",
				"Client.Chart",
				"Client.Components",
                "Client.GFX"};
        }

        private static string GetColorSchemeAssemblyName()
        {
            return "Client.LayoutControls" ;
        }

        private static void LoadTheme()
        {
            var themeAssemblyNames = GetThemeAssemblyNames();
            foreach (string assemblyName in themeAssemblyNames)
            {
                try
                {
                    // Loading by name checks that the assembly is present before its pack URI is
                    // used. A missing assembly is skipped; other load errors propagate.
                    Assembly.Load(assemblyName);
                }
                catch (FileNotFoundException)
                {
                    continue;
                }
                var themeResourceDictionary = new ResourceDictionary
                {
                    Source = new Uri("pack://application:,,,/" + assemblyName + ";component/Themes/Generic.xaml")
                };
                // Merged in list order, so for a key defined in more than one assembly, the later
                // dictionary is found first. Each call adds the dictionaries again without
                // checking for earlier ones.
                Application.Current.Resources.MergedDictionaries.Add(themeResourceDictionary);
            }
        }

        private static void LoadColorSchemes()
        {
            string colorSchemeAssemblyName = GetColorSchemeAssemblyName();
            // Enum.GetValues returns one entry per name, so 0 appears four times and 1 twice.
            // Distinct leaves three values, which keeps Add from meeting a duplicate key.
            foreach (var colorScheme in ((ColorSchemeName[])Enum.GetValues(typeof(ColorSchemeName))).Distinct())
            {
                string name = GetSchemeName(colorScheme);
                var colorSchemeResourceDictionary = new ResourceDictionary
                {
                    Source = new Uri("pack://application:,,,/" + colorSchemeAssemblyName + ";component/Themes/ColorSchemes/" +
                                     name + '/' + name + ".xaml")
                };
                LoadedColorSchemes.Add(colorScheme, colorSchemeResourceDictionary);
            }
        }

        /// <summary>
        /// The first name declared for the scheme; the enum's ToString may give any of a value's
        /// names.
        /// </summary>
        private static string GetSchemeName(ColorSchemeName colorScheme)
        {
            // First throws when no field has the value, as for a cast integer such as 5.
            return typeof(ColorSchemeName).GetFields(BindingFlags.Public | BindingFlags.Static)
                .First(field => (ColorSchemeName)field.GetValue(null) == colorScheme).Name;
        }
    }
}
