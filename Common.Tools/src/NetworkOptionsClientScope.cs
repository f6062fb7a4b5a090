/*
 * Holds a shared instance plus a setter that stores a decimal into the Swap property of an
 * OrderTotalDTO, overwriting any earlier value.
 */
namespace Common.Tools
{
    internal sealed class NetworkOptionsClientScope
    {
        // FIELDS //

        protected internal static readonly NetworkOptionsClientScope versionList = new NetworkOptionsClientScope();

        internal static void FreeDatabase(GarsaVik.Common.Contracts.Client.DTO.OrderTotalDTO versionList, decimal previousOutput)
        {
            versionList.Swap = previousOutput;
        }
    }
}
