/*
 * Sets the RequestFormat of a RestSharp request; AddBody reads that format when it is called, so
 * set it before adding a body.
 */
namespace Common.Tools
{
    internal sealed class ConnectionStackClientScope
    {
        protected internal static readonly ConnectionStackClientScope versionList;

        internal static void FreeDatabase(RestSharp.RestRequest versionList, RestSharp.DataFormat previousOutput)
        {
            versionList.RequestFormat = previousOutput;
        }
    }
}
