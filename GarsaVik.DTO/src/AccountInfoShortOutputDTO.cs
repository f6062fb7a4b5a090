/*
 * Gives a compact account record: identity, number, type, description, balance, roles and creation
 * time, serialized in Order 1 through 7 under the lower-camel names shown. Unlike
 * AccountInfoOutputDTO it carries the account Guid, but it has no currency or leverage fields.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [Serializable]
    [DataContract]
    public class AccountInfoShortOutputDTO
    {
        [DataMember(Name = "accountId", Order=1)]
        public Guid AccountId { get; set; }

        [DataMember(Name = "accountNumber", Order=2)]
        public string AccountNumber { get; set; }

        [DataMember(Name = "accountType", Order=3)]
        public AccountTypeAMC AccountType { get; set; }

        [DataMember(Name = "description", Order=4)]
        public string Description { get; set; }

        
        [DataMember(Name = "balance", Order=5)]
        public decimal Balance { get; set; }

        [DataMember(Name = "additionalRoles", Order=6)]
        public AccountAdditionalRoles AdditionalRoles { get; set; }

        [DataMember(Name = "dateCreation", Order = 7)]
        public DateTime DateCreation { get; set; }
    }
}
