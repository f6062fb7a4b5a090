/*
 * Holds a shared instance plus a setter that assigns the HTTP method of a RestSharp request,
 * replacing whatever method it held before.
 */
namespace Common.Tools
{
    internal sealed class OptionsManagerClientScope
    {
        // FIELDS //

        protected internal static readonly OptionsManagerClientScope versionList = new OptionsManagerClientScope();

        internal static void FreeDatabase(RestSharp.RestRequest versionList, RestSharp.Method previousOutput)
        {
            versionList.Method = previousOutput;
        }
    }
}
