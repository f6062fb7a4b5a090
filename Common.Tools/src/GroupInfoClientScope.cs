namespace Common.Tools
{
    internal sealed class GroupInfoClientScope
    {
        internal static BarKey FreeComponent(object versionList)
        {
            return versionList as BarKey;
        }
    }
}
