/*
 * Holds a shared instance plus a setter that stores a decimal into the Margin property of an
 * OrderTotalDTO, replacing any earlier value.
 */
namespace Common.Tools
{
    internal sealed class VectorResolverClientScope
    {
        // FIELDS //

        protected internal static readonly VectorResolverClientScope versionList = new VectorResolverClientScope();

        internal static void FreeDatabase(GarsaVik.Common.Contracts.Client.DTO.OrderTotalDTO versionList, decimal previousOutput)
        {
            versionList.Margin = previousOutput;
        }
    }
}
