namespace Client.UIX
{
    internal sealed class QueueInfoTreeNodeEditor
    {
        internal static System.IO.StreamReader FreeDatabase(System.IO.Stream versionList)
        {
            return new System.IO.StreamReader(versionList);
        }
    }
}
