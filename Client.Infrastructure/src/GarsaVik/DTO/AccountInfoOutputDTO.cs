/*
 * Carries the details of one account as a data contract. Each DataMember gives a camelCase wire
 * name and an explicit Order, and [Serializable] also marks the type for runtime serialization.
 * Changing a Name string changes the key that other parties must read.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [Serializable]
    [DataContract]
    public class AccountInfoOutputDTO
    {
        [DataMember(Name = "balance", Order = 1)]
        public decimal Balance { get; set; }
        [DataMember(Name = "accountNumber", Order = 2)]
        public string AccountNumber { get; set; }
        [DataMember(Name = "description", Order = 3)]
        public string Description { get; set; }
        /// <summary>
        /// The wire key is currency rather than currencyId, but the value under it is still a Guid
        /// identifier.
        /// </summary>
        [DataMember(Name = "currency", Order = 4)]
        public Guid CurrencyId { get; set; }
        [DataMember(Name = "accountType", Order = 5)]
        public AccountTypeAMC AccountType { get; set; }
        [DataMember(Name = "defaultWeekDayLeverage", Order = 6)]
        public int DefaultWeekDayLeverage { get; set; }
        [DataMember(Name = "defaultHolidayLeverage", Order = 7)]
        public int DefaultHolidayLeverage { get; set; }
        [DataMember(Name = "additionalRoles", Order = 8)]
        public AccountAdditionalRoles AdditionalRoles { get; set; }
    }
}
