namespace Client.UIX
{
    internal sealed class ImageFactoryTreeNodeEditor
    {
        internal static System.IO.MemoryStream FreeDatabase(byte[] versionList)
        {
            return new System.IO.MemoryStream(versionList);
        }
    }
}
