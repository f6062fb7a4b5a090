namespace Client.DataLayer
{
    using System.IO;

    internal sealed class ResourceHelperTreeNodeEditor
    {
        internal static MemoryStream FreeDatabase(byte[] versionList)
        {
            return new MemoryStream(versionList);
        }
    }
}
