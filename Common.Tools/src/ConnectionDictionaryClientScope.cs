/*
 * Calls Close on a WCF communication object; if the object is in the Faulted state, Close throws
 * instead of closing it.
 */
namespace Common.Tools
{
    internal sealed class ConnectionDictionaryClientScope
    {
        protected internal static readonly ConnectionDictionaryClientScope versionList;

        internal static void FreeDatabase(System.ServiceModel.ICommunicationObject versionList)
        {
            versionList.Close();
        }
    }
}
