/*
 * Adds a header name and value to a RestSharp request through AddHeader and returns the request,
 * so further calls can be chained on it.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class FormStackClientScope
    {
        protected internal static readonly FormStackClientScope versionList;

        internal static RestSharp.IRestRequest FreeDatabase(RestSharp.RestRequest versionList, string previousOutput, string logDisposed)
        {
            return versionList.AddHeader(previousOutput, logDisposed);
        }
    }
}
