namespace Client.UIX
{
    internal sealed class BookmarkTypeTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList)
        {
            return System.IO.File.Exists(versionList);
        }
    }
}
