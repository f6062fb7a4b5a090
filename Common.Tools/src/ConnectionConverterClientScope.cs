/*
 * Reads the raw Content string of a RestSharp response whatever its status; ImageTreeClientScope
 * reads the matching StatusCode.
 */
using System.Windows;

namespace Common.Tools
{
    internal sealed class ConnectionConverterClientScope
    {
        protected internal static readonly ConnectionConverterClientScope versionList;

        internal static string FreeDatabase(RestSharp.IRestResponse versionList)
        {
            return versionList.Content;
        }
    }
}
