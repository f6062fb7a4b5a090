/*
 * Registers a RestSharp deserializer on a RestClient for one content type through AddHandler, so
 * responses with that content type are decoded by that deserializer.
 */
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class ActivityQueueClientScope
    {
        protected internal static readonly ActivityQueueClientScope versionList;

        internal static void FreeDatabase(RestSharp.RestClient versionList, string previousOutput, RestSharp.Deserializers.IDeserializer logDisposed)
        {
            versionList.AddHandler(previousOutput, logDisposed);
        }
    }
}
