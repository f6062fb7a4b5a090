namespace Client.UIX
{
    internal sealed class StubAttributeTreeNodeEditor
    {
        internal static System.Windows.Threading.Dispatcher FreeDatabase()
        {
            return System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }
    }
}
