/*
 * Holds a shared instance plus a helper that returns the MessageInspectors collection of a WCF
 * ClientRuntime; StubTypeClientScope adds inspectors to such a collection, registering them on
 * that client.
 */
namespace Common.Tools
{
    internal sealed class PartitionSetClientScope
    {
        // FIELDS //

        protected internal static readonly PartitionSetClientScope versionList = new PartitionSetClientScope();

        internal static System.Collections.Generic.SynchronizedCollection<System.ServiceModel.Dispatcher.IClientMessageInspector> FreeDatabase(System.ServiceModel.Dispatcher.ClientRuntime versionList)
        {
            return versionList.MessageInspectors;
        }
    }
}
