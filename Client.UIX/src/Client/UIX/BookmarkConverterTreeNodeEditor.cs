namespace Client.UIX
{
    internal sealed class BookmarkConverterTreeNodeEditor
    {
        internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
        {
            return versionList.Height;
        }
    }
}
