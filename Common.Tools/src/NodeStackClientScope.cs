/*
 * Holds a shared instance plus a helper that is true only when the first decimal is strictly
 * greater, so equal values give false.
 */
namespace Common.Tools
{
    using System.Collections.Concurrent;

    internal sealed class NodeStackClientScope
    {
        // FIELDS //

        internal static readonly NodeStackClientScope versionList = new NodeStackClientScope();

        internal static bool FreeDatabase(decimal versionList, decimal previousOutput)
        {
            return versionList > previousOutput;
        }
    }
}
