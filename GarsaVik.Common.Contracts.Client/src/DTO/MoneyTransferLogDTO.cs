/*
 * Extends the restricted transfer log with full details: the source and target accounts, the rule,
 * the currency, the initiator, the parent transaction, and the balances of both accounts.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;


namespace GarsaVik.Common.Contracts.Client.DTO
{
	/// <summary>
	/// Marked both Serializable and DataContract, so the type also works with serializers that rely
	/// on the Serializable attribute.
	/// </summary>
	[Serializable]
	[DataContract]
    public class MoneyTransferLogDTO : RestrictedMoneyTransferLogDTO
    {
        #region Ctor
        public MoneyTransferLogDTO()
            : base()
        {
        }
        #endregion

        #region Members
        [DataMember]
        public Guid FromAccountID { get; set; }
        [DataMember]
        public Guid ToAccountID { get; set; }
        [DataMember]
        public Guid RuleID { get; set; }
        [DataMember]
        public Guid CurrencyID { get; set; }
        /// <summary>
        /// Nullable, so a log entry may have no initiator.
        /// </summary>
        [DataMember]
        public Guid? InitiatorID { get; set; }
        [DataMember]
        public Guid? ParentTransactionID { get; set; }
        /// <summary>
        /// The parent is nested as a whole object of this same type. Because the contract is not
        /// IsReference, each parent in a chain is written out in full.
        /// </summary>
        [DataMember]
        public MoneyTransferLogDTO ParentTransaction { get; set; }
        [DataMember]
        public string FromAccountNumber { get; set; }
        [DataMember]
        public string ToAccountNumber { get; set; }
        [DataMember]
        public string InitiatorName { get; set; }

        /// <summary>
        /// Account balances travel as decimals, so money values are not rounded as floating-point
        /// values would be.
        /// </summary>
        [DataMember]
        public decimal ToAccountBalance { get; set; }
        [DataMember]
        public decimal FromAccountBalance { get; set; }
        [DataMember]
        public int Number { get; set; }
        #endregion
    }
}
