namespace Client.UIX
{
    internal sealed class PartitionCollectionTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            return versionList.Contains(previousOutput);
        }
    }
}
