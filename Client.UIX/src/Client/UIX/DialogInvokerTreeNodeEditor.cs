namespace Client.UIX
{
    internal sealed class DialogInvokerTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Threading.DispatcherUnhandledExceptionEventArgs versionList, bool previousOutput)
        {
            versionList.Handled = previousOutput;
        }
    }
}
