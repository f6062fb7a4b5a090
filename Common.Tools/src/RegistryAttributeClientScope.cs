/*
 * Holds a shared instance plus a setter that stores a nullable decimal into the Loss property of
 * an OrderTotalDTO; passing null clears any earlier value.
 */
namespace Common.Tools
{
    internal sealed class RegistryAttributeClientScope
    {
        // FIELDS //

        protected internal static readonly RegistryAttributeClientScope versionList = new RegistryAttributeClientScope();

        internal static void FreeDatabase(GarsaVik.Common.Contracts.Client.DTO.OrderTotalDTO versionList, decimal? previousOutput)
        {
            versionList.Loss = previousOutput;
        }
    }
}
