/*
 * Adds an object as the body of a RestSharp request through AddBody and returns the request, so
 * further calls can be chained on it.
 */
namespace Common.Tools
{
    internal sealed class BitmapInfoClientScope
    {
        protected internal static readonly BitmapInfoClientScope versionList;

        internal static RestSharp.IRestRequest FreeDatabase(RestSharp.RestRequest versionList, object previousOutput)
        {
            return versionList.AddBody(previousOutput);
        }
    }
}
