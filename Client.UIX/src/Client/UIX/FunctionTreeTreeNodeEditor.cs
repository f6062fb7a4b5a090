namespace Client.UIX
{
    internal sealed class FunctionTreeTreeNodeEditor
    {
        internal static System.Windows.Window FreeDatabase(System.Windows.Application versionList)
        {
            return versionList.MainWindow;
        }
    }
}
