namespace Client.UIX
{
    internal sealed class PartitionLayoutTreeNodeEditor
    {
        internal static string FreeDatabase(System.IO.TextReader versionList)
        {
            return versionList.ReadToEnd();
        }
    }
}
