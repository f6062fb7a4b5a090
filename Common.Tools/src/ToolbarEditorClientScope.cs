/*
 * Holds a shared instance plus a helper that appends a dispatch message inspector to a
 * synchronized collection, such as the one ViewContextClientScope returns from a DispatchRuntime;
 * each Add takes the collection's lock.
 */
namespace Common.Tools
{
    internal sealed class ToolbarEditorClientScope
    {
        // FIELDS //

        protected internal static readonly ToolbarEditorClientScope versionList = new ToolbarEditorClientScope();

        internal static void FreeDatabase(System.Collections.Generic.SynchronizedCollection<System.ServiceModel.Dispatcher.IDispatchMessageInspector> versionList, System.ServiceModel.Dispatcher.IDispatchMessageInspector previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}
