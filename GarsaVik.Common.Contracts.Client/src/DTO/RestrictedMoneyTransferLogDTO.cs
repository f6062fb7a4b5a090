/*
 * Holds one money transfer log entry as a data contract, with its amount, resulting account
 * balance, reason, date and rule description. The KnownType entry lets MoneyTransferLogDTO
 * instances be sent where this type is declared.
 */
namespace GarsaVik.Common.Contracts.Client.DTO
{
    using global::System;
    using global::System.Runtime.Serialization;

    using GarsaVik.Common.Contracts.Client.Global;
	using GarsaVik.Common.Contracts.Client.Global.MoneyTransfer;

    [Serializable]
    [DataContract]
    [KnownType(typeof(MoneyTransferLogDTO))]
	public class RestrictedMoneyTransferLogDTO : IDbEntity, IEditable, IMoneyTransferLog
	{
		[DataMember]
		public Guid ID { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public DateTime Date { get; set; }

		[DataMember]
		public string RuleDescription { get; set; }

		[DataMember]
		public decimal Summ { get; set; }

		[DataMember]
		public decimal AccountBalance { get; set; }

		[DataMember]
		public TransactionReasons TransactionReason { get; set; }

		[DataMember]
		public byte[] Timestamp { get; set; }
	}
}
