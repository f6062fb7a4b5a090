namespace Client.UIX
{
    internal sealed class TemplateInvokerTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Application versionList, System.Windows.Threading.DispatcherUnhandledExceptionEventHandler previousOutput)
        {
            versionList.DispatcherUnhandledException += previousOutput;
        }
    }
}
