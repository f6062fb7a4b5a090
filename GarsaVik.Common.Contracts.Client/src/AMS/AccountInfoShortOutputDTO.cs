/*
 * Lighter account record that adds the account Guid and drops leverage, currency and the holiday
 * cap. Shared members reuse the wire names of AccountInfoOutputDTO but sit at different Order
 * positions, so the two contracts do not line up by position.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.AMS
{
    /// <summary>
    /// [Serializable] also admits runtime formatters, which copy fields rather than the DataMember
    /// properties, so the Name and Order settings apply only to data-contract serialization.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AccountInfoShortOutputDTO
    {
        /// <summary>
        /// Аккаунт ID
        /// </summary>
        [DataMember(Order = 1, Name = "accountId")]
        public Guid AccountId
        {
            get;
            set;
        }

        /// <summary>
        /// Номер аккаунта
        /// </summary>
        [DataMember(Order = 2, Name = "accountNumber")]
        public string AccountNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Тип аккаунта (live/demo)
        /// </summary>
        [DataMember(Order = 3, Name = "accountType")]
        public AccountType AccountType
        {
            get;
            set;
        }

        /// <summary>
        /// Описание аккаунта
        /// </summary>
        [DataMember(Order = 4, Name = "description")]
        public string Description
        {
            get;
            set;
        }


        /// <summary>
        /// Баланс аккаунта
        /// </summary>
        [DataMember(Order = 5, Name = "balance")]
        public decimal Balance
        {
            get;
            set;
        }
    }
}
