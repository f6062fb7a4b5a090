namespace Client.Contracts {
    internal sealed class BookmarkList {
        internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
        {
            return versionList.Width;
        }
    }
}
