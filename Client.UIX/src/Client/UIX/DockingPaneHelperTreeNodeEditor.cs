namespace Client.UIX
{
    internal sealed class DockingPaneHelperTreeNodeEditor
    {
        internal static System.Collections.Generic.List<TopRatingItem> FreeDatabase()
        {
            return new System.Collections.Generic.List<TopRatingItem>();
        }
    }
}
