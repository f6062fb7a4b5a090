/*
 * Holds a shared instance plus a helper that sums a decimal sequence with LINQ; an empty sequence
 * gives 0, and 1 with 2.5 gives 3.5.
 */
namespace Common.Tools
{
    internal sealed class PackageLayoutClientScope
    {
        // FIELDS //

        internal static readonly PackageLayoutClientScope versionList = new PackageLayoutClientScope();

        internal static decimal FreeDatabase(System.Collections.Generic.IEnumerable<decimal> versionList)
        {
            return System.Linq.Enumerable.Sum(versionList);
        }
    }
}
