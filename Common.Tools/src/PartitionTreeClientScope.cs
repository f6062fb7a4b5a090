/*
 * Holds a shared instance plus a helper that returns a tick list typed as IEnumerable of
 * ITickInfo; AsEnumerable hands back the same list object, so later edits to the list show through
 * the returned sequence.
 */
namespace Common.Tools
{
    internal sealed class PartitionTreeClientScope
    {
        // FIELDS //

        protected internal static readonly PartitionTreeClientScope versionList = new PartitionTreeClientScope();

        internal static System.Collections.Generic.IEnumerable<GarsaVik.Common.Infrastructure.Interfaces.Tick.ITickInfo> FreeDatabase(System.Collections.Generic.IList<GarsaVik.Common.Infrastructure.Interfaces.Tick.ITickInfo> versionList)
        {
            return System.Linq.Enumerable.AsEnumerable(versionList);
        }
    }
}
