namespace Client.UIX
{
    internal sealed class GroupCollectionTreeNodeEditor
    {
        internal static System.Windows.Threading.Dispatcher FreeDatabase()
        {
            return System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }
    }
}
