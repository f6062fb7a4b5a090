namespace Common.Tools
{
    internal sealed class PaneManagerClientScope
    {
        internal static bool FreeComponent(ConfigSettingsClientScope versionList, ConfigSettingsClientScope previousOutput)
        {
            return ConfigSettingsClientScope.ConnectBookmark(versionList, previousOutput);
        }
    }
}
