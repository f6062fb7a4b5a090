namespace Client.DataLayer
{
    using System.IO;

    internal sealed class ActionTreeTreeNodeEditor
    {
        internal static byte[] FreeDatabase(MemoryStream versionList)
        {
            return versionList.ToArray();
        }
    }
}
