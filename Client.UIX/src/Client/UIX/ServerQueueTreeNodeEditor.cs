namespace Client.UIX
{
    internal sealed class ServerQueueTreeNodeEditor
    {
        internal static decimal FreeDatabase(decimal versionList)
        {
            return System.Math.Round(versionList);
        }
    }
}
