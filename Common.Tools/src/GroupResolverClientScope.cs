/*
 * Writes a nullable decimal into the Profit property of an OrderTotalDTO; a null argument is
 * stored as null.
 */
namespace Common.Tools
{
    internal sealed class GroupResolverClientScope
    {
        protected internal static readonly GroupResolverClientScope versionList;

        internal static void FreeDatabase(GarsaVik.Common.Contracts.Client.DTO.OrderTotalDTO versionList, decimal? previousOutput)
        {
            versionList.Profit = previousOutput;
        }
    }
}
