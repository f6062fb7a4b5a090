/*
 * Serializable configuration type that adds no members to its base configuration DTO.
 */
using System;

namespace GarsaVik.DTO
{
    [Serializable]
    public class STNetworkConfigurationDTO : BaseConfigurationDTO
    {
        #region Properties
        #endregion Properties
    }
}
