namespace Client.UIX
{
    internal sealed class MenuItemSetTreeNodeEditor
    {
        internal static void FreeDatabase(System.Threading.Thread versionList)
        {
            versionList.Start();
        }
    }
}
