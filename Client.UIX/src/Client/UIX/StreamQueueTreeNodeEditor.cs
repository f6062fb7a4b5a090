namespace Client.UIX
{
    internal sealed class StreamQueueTreeNodeEditor
    {
        internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
        {
            return versionList.X;
        }
    }
}
