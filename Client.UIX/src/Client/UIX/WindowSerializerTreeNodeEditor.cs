namespace Client.UIX
{
    internal sealed class WindowSerializerTreeNodeEditor
    {
        internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
        {
            return versionList.Width;
        }
    }
}
