namespace Client.UIX
{
    internal sealed class MenuItemResolverTreeNodeEditor
    {
        internal static System.TimeSpan FreeDatabase(double versionList)
        {
            return System.TimeSpan.FromSeconds(versionList);
        }
    }
}
