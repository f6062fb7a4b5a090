namespace Client.UIX
{
    internal sealed class BookmarkSiteTreeNodeEditor
    {
        internal static NLog.Logger FreeDatabase()
        {
            return NLog.LogManager.GetCurrentClassLogger();
        }
    }
}
