/*
 * Holds a shared instance plus a helper that deserializes one object from a stream with the given
 * DataContractJsonSerializer; the result is typed object, so the caller must cast it.
 */
namespace Common.Tools
{
    internal sealed class MenuInvokerClientScope
    {
        // FIELDS //

        protected internal static readonly MenuInvokerClientScope versionList = new MenuInvokerClientScope();

        internal static object FreeDatabase(System.Runtime.Serialization.Json.DataContractJsonSerializer versionList, System.IO.Stream previousOutput)
        {
            return versionList.ReadObject(previousOutput);
        }
    }
}
