/*
 * Holds a shared instance plus a factory that creates a RestSharp RestRequest for the given
 * resource string.
 */
namespace Common.Tools
{
    internal sealed class NodeTokenClientScope
    {
        // FIELDS //

        internal static readonly NodeTokenClientScope versionList = new NodeTokenClientScope();

        internal static RestSharp.RestRequest FreeDatabase(string versionList)
        {
            return new RestSharp.RestRequest(versionList);
        }
    }
}
