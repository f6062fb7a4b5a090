/*
 * Carries a full account summary across a data-contract boundary: balance, number, description,
 * leverage, currency, account type and the holiday leverage cap. Each member's Order and Name fix
 * its position and wire name, so renaming a property leaves the serialized form unchanged, but
 * changing a Name string breaks existing consumers.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.AMS
{
    [Serializable]
    [DataContract]
    public class AccountInfoOutputDTO
    {
        [DataMember(Order = 1, Name = "balance")]
        public decimal Balance
        {
            get;
            set;
        }

        [DataMember(Order = 2, Name = "accountNumber")]
        public string AccountNumber
        {
            get;
            set;
        }

        [DataMember(Order = 3, Name = "description")]
        public string Description
        {
            get;
            set;
        }

        [DataMember(Order = 4, Name = "leverage")]
        public int Leverage
        {
            get;
            set;
        }

        /// <summary>
        /// The wire name is "currency" although the value is the currency's Guid.
        /// </summary>
        [DataMember(Order = 5, Name = "currency")]
        public Guid CurrencyId
        {
            get;
            set;
        }

        [DataMember(Order = 6, Name = "accountType")]
        public AccountType AccountType
        {
            get;
            set;
        }

        [DataMember(Order = 7, Name = "maxLeverageHoliday")]
        public int MaxLeverageHoliday
        {
            get;
            set;
        }
    }
}
