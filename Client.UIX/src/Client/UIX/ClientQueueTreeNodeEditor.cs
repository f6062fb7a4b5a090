namespace Client.UIX
{
    internal sealed class ClientQueueTreeNodeEditor
    {
        internal static System.IO.FileInfo FreeDatabase(string versionList)
        {
            return new System.IO.FileInfo(versionList);
        }
    }
}
