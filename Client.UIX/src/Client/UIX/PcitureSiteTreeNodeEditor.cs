namespace Client.UIX
{
    internal sealed class PcitureSiteTreeNodeEditor
    {
        internal static void FreeDatabase(System.IO.FileSystemInfo versionList, System.IO.FileAttributes previousOutput)
        {
            versionList.Attributes = previousOutput;
        }
    }
}
