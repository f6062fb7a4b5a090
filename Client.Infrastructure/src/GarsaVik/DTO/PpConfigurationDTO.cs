/*
 * Extends BaseConfigDTO with four string settings: two database connection strings, an IP address
 * and a dealer email, each marked as a serializable data member.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [DataContract]
    [Serializable]
    public class PpConfigurationDTO : BaseConfigDTO
    {
        [DataMember]
        public string DbTradeConStr { get; set; }

        [DataMember]
        public string DbRatingConStr { get; set; }

        [DataMember]
        public string NppIP { get; set; }

        [DataMember]
        public string DealerEmail { get; set; }
    }
}
