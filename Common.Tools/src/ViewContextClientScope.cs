/*
 * Holds a shared instance plus a helper that returns the MessageInspectors collection of a WCF
 * DispatchRuntime, the collection that ToolbarEditorClientScope appends dispatch inspectors to.
 */
namespace Common.Tools
{
    internal sealed class ViewContextClientScope
    {
        // FIELDS //

        protected internal static readonly ViewContextClientScope versionList = new ViewContextClientScope();

        internal static System.Collections.Generic.SynchronizedCollection<System.ServiceModel.Dispatcher.IDispatchMessageInspector> FreeDatabase(System.ServiceModel.Dispatcher.DispatchRuntime versionList)
        {
            return versionList.MessageInspectors;
        }
    }
}
