namespace Client.UIX
{
    internal sealed class MenuItemTableClientScope
    {
        internal static void FreeDatabase(System.Net.WebClient versionList)
        {
            versionList.Dispose();
        }
    }
}
