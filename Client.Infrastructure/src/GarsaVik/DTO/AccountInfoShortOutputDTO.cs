/*
 * Carries a shorter account record as a data contract with camelCase wire names and an explicit
 * Order. Unlike the fuller account contract, it includes the account Guid and the creation time
 * but has no currency or leverage values. Keys shared by both contracts, such as balance, sit at
 * different Order positions.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [Serializable]
    [DataContract]
    public class AccountInfoShortOutputDTO
    {
        [DataMember(Name = "accountId", Order = 1)]
        public Guid AccountId { get; set; }
        [DataMember(Name = "accountNumber", Order = 2)]
        public string AccountNumber { get; set; }
        [DataMember(Name = "accountType", Order = 3)]
        public AccountTypeAMC AccountType { get; set; }
        [DataMember(Name = "description", Order = 4)]
        public string Description { get; set; }
        [DataMember(Name = "balance", Order = 5)]
        public decimal Balance { get; set; }
        [DataMember(Name = "additionalRoles", Order = 6)]
        public AccountAdditionalRoles AdditionalRoles { get; set; }
        [DataMember(Name = "dateCreation", Order = 7)]
        public DateTime DateCreation { get; set; }
    }
}
