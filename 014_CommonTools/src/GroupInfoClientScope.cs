namespace Common.Tools
{
    internal sealed class GroupInfoClientScope
    {
        internal static ConfigSettingsClientScope FreeComponent(object versionList)
        {
            return versionList as ConfigSettingsClientScope;
        }
    }
}
