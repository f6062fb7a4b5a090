/*
 * Creates a RestSharp RestClient for the given base URL, and requests sent through that client
 * resolve against that base.
 */
namespace Common.Tools
{
    internal sealed class ConnectionDesignerClientScope
    {
        internal static readonly ConnectionDesignerClientScope versionList;

        internal static RestSharp.RestClient FreeDatabase(string versionList)
        {
            return new RestSharp.RestClient(versionList);
        }
    }
}
