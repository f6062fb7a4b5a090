/*
 * Holds a shared instance plus a helper that tests two decimals for numeric equality, so 1.0 and
 * 1.00 compare equal.
 */
namespace Common.Tools
{
    internal sealed class NodeLoaderClientScope
    {
        // FIELDS //
        internal static readonly NodeLoaderClientScope versionList = new NodeLoaderClientScope();

        internal static bool FreeDatabase(decimal versionList, decimal previousOutput)
        {
            return versionList == previousOutput;
        }
    }
}
