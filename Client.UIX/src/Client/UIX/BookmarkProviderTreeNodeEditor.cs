namespace Client.UIX
{
    internal sealed class BookmarkProviderTreeNodeEditor
    {
        internal static decimal FreeDatabase(decimal versionList)
        {
            return System.Math.Round(versionList);
        }
    }
}
