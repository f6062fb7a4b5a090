namespace Client.DataLayer
{
    using System;

    internal sealed class MenuItemStackTreeNodeEditor
    {
        internal static long FreeDatabase(string versionList)
        {
            return long.Parse(versionList);
        }
    }
}
