namespace Client.UIX
{
    internal sealed class SymbolListTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.FrameworkElement versionList, double previousOutput)
        {
            versionList.Width = previousOutput;
        }
    }
}
