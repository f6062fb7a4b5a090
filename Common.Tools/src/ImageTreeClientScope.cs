/*
 * Reads the HTTP StatusCode of a RestSharp response; ConnectionConverterClientScope reads the
 * matching Content.
 */
namespace Common.Tools
{
    internal sealed class ImageTreeClientScope
    {
        protected internal static readonly ImageTreeClientScope versionList;

        internal static System.Net.HttpStatusCode FreeDatabase(RestSharp.IRestResponse versionList)
        {
            return versionList.StatusCode;
        }
    }
}
