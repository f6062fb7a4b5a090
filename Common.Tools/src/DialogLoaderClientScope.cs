/*
 * Creates a DataContractJsonSerializer for the given root type; each call builds a new serializer
 * instance for that type.
 */
namespace Common.Tools
{
    internal sealed class DialogLoaderClientScope
    {
        internal static readonly DialogLoaderClientScope versionList;

        internal static System.Runtime.Serialization.Json.DataContractJsonSerializer FreeDatabase(System.Type versionList)
        {
            return new System.Runtime.Serialization.Json.DataContractJsonSerializer(versionList);
        }
    }
}
