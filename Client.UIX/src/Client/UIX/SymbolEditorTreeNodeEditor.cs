namespace Client.UIX
{
    internal sealed class SymbolEditorTreeNodeEditor
    {
        internal static System.Windows.Threading.DispatcherOperation FreeDatabase(System.Windows.Threading.Dispatcher versionList, System.Action previousOutput)
        {
            return versionList.BeginInvoke(previousOutput);
        }
    }
}
