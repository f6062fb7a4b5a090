/*
 * Holds a shared instance plus a helper that widens a long to decimal exactly, since every long
 * fits, e.g. 42 gives 42.
 */
namespace Common.Tools
{
    internal sealed class PartitionOptionsClientScope
    {
        // FIELDS //

        internal static readonly PartitionOptionsClientScope versionList = new PartitionOptionsClientScope();

        internal static decimal FreeDatabase(long versionList)
        {
            return (decimal)versionList;
        }
    }
}
