namespace Client.UIX
{
    internal sealed class TextFileDesignerTreeNodeEditor
    {
        internal static TopRatingItem FreeDatabase(System.Collections.Generic.List<TopRatingItem> versionList, int previousOutput)
        {
            return versionList[previousOutput];
        }
    }
}
