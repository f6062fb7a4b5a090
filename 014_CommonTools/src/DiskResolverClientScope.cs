namespace Common.Tools
{
    internal sealed class DiskResolverClientScope
    {
        internal static bool FreeComponent(ConfigSettingsClientScope versionList, ConfigSettingsClientScope previousOutput)
        {
            return ConfigSettingsClientScope.SplitAddin(versionList, previousOutput);
        }
    }
}
