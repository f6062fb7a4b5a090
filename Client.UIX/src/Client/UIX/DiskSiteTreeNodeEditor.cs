namespace Client.UIX
{
    internal sealed class DiskSiteTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.WindowStartupLocation previousOutput)
        {
            versionList.WindowStartupLocation = previousOutput;
        }
    }
}
