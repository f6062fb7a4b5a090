/*
 * Assigns the serializer that a RestSharp RestRequest uses for JSON bodies; the static self-typed
 * field is never assigned and stays null.
 */
namespace Common.Tools
{
    internal sealed class AddinSettingsClientScope
    {
        protected internal static readonly AddinSettingsClientScope versionList;

        internal static void FreeDatabase(RestSharp.RestRequest versionList, RestSharp.Serializers.ISerializer previousOutput)
        {
            versionList.JsonSerializer = previousOutput;
        }
    }
}
