namespace Client.UIX
{
    /// <summary>
    /// The terminal's display settings that InstallerSettingsManager keeps in ClientSettings.xml:
    /// the screen, the skin and the culture, and the flag that the layout file is to be upgraded.
    /// </summary>
    public interface IInstallerSettingsManager
    {
        string PathToSettings { get; }

        string DeviceName { get; set; }

        bool UpgradeXMLState { get; set; }

        string NameSkinTheme { get; set; }

        bool UpgradeXML { get; set; }

        string CultureName { get; set; }
    }
}
