/*
 * Holds a shared instance plus a helper that returns the Guid key shared by every tick in a LINQ
 * grouping, as the grouping itself holds it.
 */
namespace Common.Tools
{
    internal sealed class SolutionInvokerClientScope
    {
        // FIELDS //

        protected internal static readonly SolutionInvokerClientScope versionList = new SolutionInvokerClientScope();

        internal static System.Guid FreeDatabase(System.Linq.IGrouping<System.Guid, GarsaVik.Common.Infrastructure.Interfaces.Tick.ITickInfo> versionList)
        {
            return versionList.Key;
        }
    }
}
