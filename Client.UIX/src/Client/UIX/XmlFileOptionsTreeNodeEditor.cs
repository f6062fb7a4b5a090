namespace Client.UIX
{
    internal sealed class XmlFileOptionsTreeNodeEditor
    {
        internal static void FreeDatabase(System.IO.Stream versionList)
        {
            versionList.Flush();
        }
    }
}
