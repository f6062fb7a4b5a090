namespace Client.UIX
{
    internal sealed class IconLayoutTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Window versionList, System.Windows.SizeToContent previousOutput)
        {
            versionList.SizeToContent = previousOutput;
        }
    }
}
