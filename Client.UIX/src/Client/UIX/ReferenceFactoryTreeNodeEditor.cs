namespace Client.UIX
{
    internal sealed class ReferenceFactoryTreeNodeEditor
    {
        internal static void FreeDatabase(string versionList)
        {
            System.IO.File.Delete(versionList);
        }
    }
}
