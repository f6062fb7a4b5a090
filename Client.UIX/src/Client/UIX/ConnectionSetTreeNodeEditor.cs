namespace Client.UIX
{
    internal sealed class ConnectionSetTreeNodeEditor
    {
        internal static void FreeDatabase()
        {
            System.Windows.Threading.Dispatcher.Run();
        }
    }
}
