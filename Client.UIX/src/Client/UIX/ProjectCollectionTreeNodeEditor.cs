namespace Client.UIX
{
    internal sealed class ProjectCollectionTreeNodeEditor
    {
        internal static void FreeDatabase(System.Net.WebRequest versionList, int previousOutput)
        {
            versionList.Timeout = previousOutput;
        }
    }
}
