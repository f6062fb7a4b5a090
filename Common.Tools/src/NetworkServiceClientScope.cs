/*
 * Holds a shared instance plus a factory that returns a new OrderTotalDTO from its parameterless
 * constructor, so each call gets a distinct object.
 */
namespace Common.Tools
{
    using System.ServiceModel;

    internal sealed class NetworkServiceClientScope
    {
        // FIELDS //

        internal static readonly NetworkServiceClientScope versionList = new NetworkServiceClientScope();

        internal static GarsaVik.Common.Contracts.Client.DTO.OrderTotalDTO FreeDatabase()
        {
            return new GarsaVik.Common.Contracts.Client.DTO.OrderTotalDTO();
        }
    }
}
