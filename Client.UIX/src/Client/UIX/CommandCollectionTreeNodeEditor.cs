namespace Client.UIX
{
    internal sealed class CommandCollectionTreeNodeEditor
    {
        internal static void ClearSymbol(System.Windows.FrameworkElement versionList, System.Windows.Media.Transform previousOutput)
        {
            versionList.LayoutTransform = previousOutput;
        }
    }
}
