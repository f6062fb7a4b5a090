using GarsaVik.Common.Contracts.Client.TickService.DTO;
using System.ServiceModel;

namespace Common.Tools
{
    /// <summary>
    /// Extends RegistryTypeClientScope, so an instance can itself be used where the result of
    /// SortProcess is expected.
    /// </summary>
    public interface DomainSiteClientScope : RegistryTypeClientScope
    {
        FormAttributeClientScope ClearSymbol();

        /// <summary>
        /// The int parameter selects which RegistryTypeClientScope is returned; its valid range is
        /// not fixed by this contract.
        /// </summary>
        RegistryTypeClientScope SortProcess(int versionList);
    }
}
