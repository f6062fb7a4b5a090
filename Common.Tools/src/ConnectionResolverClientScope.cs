/*
 * Compares two Guids by value with ==, returning true only when all 16 bytes match.
 */
namespace Common.Tools
{
    internal sealed class ConnectionResolverClientScope
    {
        internal static readonly ConnectionResolverClientScope versionList;

        internal static bool FreeDatabase(System.Guid versionList, System.Guid previousOutput)
        {
            return versionList == previousOutput;
        }
    }
}
