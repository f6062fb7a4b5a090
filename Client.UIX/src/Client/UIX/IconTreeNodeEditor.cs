namespace Client.UIX
{
    internal sealed class IconTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Window versionList, bool previousOutput)
        {
            versionList.ShowInTaskbar = previousOutput;
        }
    }
}
