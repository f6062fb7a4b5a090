namespace Client.UIX
{
    internal sealed class GroupSettingsTreeNodeEditor
    {
        internal static void FreeDatabase(System.Collections.Generic.List<TopRatingItem> versionList, TopRatingItem previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}
