/*
 * Keeps one lazily sourced resource dictionary per color scheme, built once by the static
 * constructor, and swaps the active one in and out of the application's merged dictionaries.
 * SetApplicationTheme merges the shared style files, while SetColorScheme tracks the single scheme
 * dictionary currently merged in colorSchemeResources and raises ColorSchemeChanged. Classic is
 * the base look: selecting it leaves no scheme dictionary merged, and CurrentColorScheme reports
 * Classic in that state. Chart dictionaries are built on request and cached by scheme and style
 * index, so repeated calls return the same instance.
 */
namespace GarsaVik.Client.LayoutControls.Tools.Theme
{
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
public static class ThemeManager
{
    public enum ColorSchemeName
    {
        Classic = 0,

        White = 1
    }

    #region Static Fields

    private static readonly Dictionary<ColorSchemeName, ResourceDictionary> ColorSchemes;

    /// <summary>
    /// Holds the scheme that is merged now together with its dictionary, so the exact instance can
    /// be removed later; null means nothing is merged.
    /// </summary>
    private static Tuple<ColorSchemeName, ResourceDictionary> colorSchemeResources;

    private static readonly Dictionary<Tuple<ColorSchemeName, int>, ResourceDictionary> ChartColorSchemes;

    #endregion
    #region Public Events

    public static event EventHandler ColorSchemeChanged;

    #endregion

    public static ColorSchemeName CurrentColorScheme
    {
        get
        {
            if (colorSchemeResources == null)
            {
                return ColorSchemeName.Classic;
            }

            return colorSchemeResources.Item1;
        }
    }

    public static bool IsInDesignMode
    {
        get
        {
            // Reads the default value registered in the property's metadata rather than a value on
            // any element.
            return (bool)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(DependencyObject)).Metadata.DefaultValue;
        }
    }

    #region Constructors and Destructors

    static ThemeManager()
    {
        ColorSchemes = new Dictionary<ColorSchemeName, ResourceDictionary>();
        ChartColorSchemes = new Dictionary<Tuple<ColorSchemeName, int>, ResourceDictionary>();
        InitializeColorSchemes();
    }

    #endregion

    private static IEnumerable<string> GetResourceAssemblies()
    {
        return new[]
        {
            "/GarsaVik.Client.LayoutControls;component/Resources/Styles/Common/DefaultColors.xaml",
            "/GarsaVik.Client.LayoutControls;component/Resources/Styles/Common/ColorLabels.xaml",
            "/GarsaVik.Client.LayoutControls;component/Resources/Styles/Common/ConstantsStyles.xaml",
            "/GarsaVik.Client.LayoutControls;component/Resources/Styles/Common/ControlStyles.xaml",
            "/GarsaVik.Client.LayoutControls;component/Resources/Styles/Common/BindedToConstants.xaml"
        };
    }

    private static string GetDefaultResourceAssembly()
    {
        return "/GarsaVik.Client.LayoutControls;component/Resources/Styles/Common/DefaultColors.xaml";
    }

    #region Methods

    public static void SetApplicationTheme()
    {
        LoadCommonResources();
    }

    public static void SetColorScheme(ColorSchemeName name)
    {
        ApplyColorScheme(name);
    }

    private static void ApplyColorScheme(ColorSchemeName name)
    {
        // Computed before the reset below, because it compares against the old scheme; it is also
        // true whenever nothing is merged, so selecting Classic while already on Classic still
        // raises the event.
        var cs = colorSchemeResources == null || colorSchemeResources.Item1 != name;

        if (colorSchemeResources != null)
        {
            // Removing the previous dictionary first keeps at most one scheme dictionary merged at
            // a time.
            Application.Current.Resources.MergedDictionaries.Remove(colorSchemeResources.Item2);
            colorSchemeResources = null;
        }

        if (name != ColorSchemeName.Classic)
        {
            colorSchemeResources = new Tuple<ColorSchemeName, ResourceDictionary>(
                name,
                ColorSchemes[name]);

            Application.Current.Resources.MergedDictionaries.Add(colorSchemeResources.Item2);
        }

        var handler = ColorSchemeChanged;
        if (cs && handler != null)
        {
            // Raised with a null sender because the class is static.
            handler(null, EventArgs.Empty);
        }
    }

    public static ResourceDictionary GetChartColorSchemeResources(ColorSchemeName colorScheme, int styleIndex)
    {
        var cacheKey = Tuple.Create(colorScheme, styleIndex);
        ResourceDictionary dictionary;
        if (ChartColorSchemes.TryGetValue(cacheKey, out dictionary))
        {
            return dictionary;
        }

        var resources = new ResourceDictionary();
        // The enum name is used as text. White with index 2 gives ".../Themes/White2.xaml".
        var source = string.Concat(
            "/Client.Chart;component/Themes/",
            colorScheme,
            styleIndex,
            ".xaml");

        resources.Source = new Uri(source, UriKind.Relative);

        dictionary = resources;

        // Stores the new dictionary, so later calls with the same scheme and index return this
        // same instance.
        ChartColorSchemes[cacheKey] = dictionary;

        return dictionary;
    }

    public static object GetResource(string key, ColorSchemeName theme)
    {
        // Looks up a ComponentResourceKey made from the ColorScheme type and the given key inside
        // the chosen scheme's dictionary, so the key must match how that XAML file declares its
        // entries.
        return ColorSchemes[theme][new ComponentResourceKey(typeof(ColorScheme), key)];
    }

    private static void InitializeColorSchemes()
    {
        // Each enum value needs its own file. White reads ".../ColorSchemes/White/White.xaml".
        foreach (ColorSchemeName colorScheme in Enum.GetValues(typeof(ColorSchemeName)))
        {
            var resources = new ResourceDictionary();

            var addinPath = string.Concat(
                "/Client.LayoutControls;component/Themes/ColorSchemes/",
                colorScheme,
                '/',
                colorScheme,
                ".xaml");

            resources.Source = new Uri(addinPath, UriKind.Relative);

            ColorSchemes[colorScheme] = resources;
        }
    }

    private static void LoadCommonResources()
    {
        foreach (var resourcePath in GetResourceAssemblies())
        {
            try
            {
                // Takes the text between the leading slash and the semicolon as the assembly name,
                // for example "GarsaVik.Client.LayoutControls"; if it cannot be found, that file
                // is skipped rather than failing the whole load.
                Assembly.Load(resourcePath.Substring(1, resourcePath.IndexOf(';') - 1));
            }
            catch (FileNotFoundException)
            {
                continue;
            }

            var destination = Application.Current.Resources.MergedDictionaries;

            var resources = new ResourceDictionary();
            resources.Source = new Uri(resourcePath, UriKind.Relative);

            // Dictionaries are appended in list order, and each call appends them again; for
            // duplicate keys WPF uses the one merged last.
            destination.Add(resources);
        }
    }

    #endregion
}
}
