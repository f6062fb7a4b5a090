/*
 * Holds a shared instance plus a helper that appends a client message inspector to a synchronized
 * collection, such as the one PartitionSetClientScope returns from a ClientRuntime;
 * SynchronizedCollection locks during each Add.
 */
namespace Common.Tools
{
    internal sealed class StubTypeClientScope
    {
        // FIELDS //

        protected internal static readonly StubTypeClientScope versionList = new StubTypeClientScope();

        internal static void FreeDatabase(System.Collections.Generic.SynchronizedCollection<System.ServiceModel.Dispatcher.IClientMessageInspector> versionList, System.ServiceModel.Dispatcher.IClientMessageInspector previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}
