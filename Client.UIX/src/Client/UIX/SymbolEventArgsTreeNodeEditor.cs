namespace Client.UIX
{
    internal sealed class SymbolEventArgsTreeNodeEditor
    {
        internal static System.Threading.Tasks.Task FreeDatabase(System.Windows.Threading.DispatcherOperation versionList)
        {
            return versionList.Task;
        }
    }
}
