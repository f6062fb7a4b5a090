namespace Client.DataLayer
{
    using System;

    internal sealed class MenuItemScopeTreeNodeEditor
    {
        internal static TimeSpan FreeDatabase(double versionList)
        {
            return TimeSpan.FromSeconds(versionList);
        }
    }
}
