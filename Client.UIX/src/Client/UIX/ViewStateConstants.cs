namespace Client.UIX
{
    /// <summary>
    /// The skin names that InstallerSettingsManager keeps in NameSkinTheme; they name the colour
    /// schemes of the layout controls.
    /// </summary>
    internal static class ViewStateConstants
    {
        public const string ThemeClassic = "Classic";

        public const string ThemeStudio = "White";
    }

    /// <summary>
    /// The skin name that selects the white colour scheme when the application starts.
    /// </summary>
    internal static class GarsaVikConstants
    {
        public const string GarsaVikTradeStationCommandLine = ViewStateConstants.ThemeStudio;
    }

    /// <summary>
    /// The application user model ID the taskbar groups the terminal's windows under.
    /// </summary>
    internal static class AppResources
    {
        public const string GarsaVikTradeStationApplicationID = "GarsaVik.Client.UIX";
    }

    /// <summary>
    /// The resource dictionary the main window merges into the application resources.
    /// </summary>
    internal static class GarsaVikApplicationResources
    {
        public const string Source = "pack://application:,,,/Client.UIX;component/Themes/GarsaVikApplicationResources.xaml";
    }
}
