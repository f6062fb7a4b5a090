/*
 * Notification naming an account whose balance changed and the reason. AccountId and the reason
 * take Order 4 and 5, after the inherited members.
 */
using System.Runtime.Serialization;
using System;

namespace GarsaVik.DTO
{
	/// <summary>
	/// Сообщает об изменении баланса счета.
	/// </summary>
	[DataContract(IsReference = false)]
	[Serializable]
	public class NotificationBalanceDTO: NotificationBaseDTO
	{
        [DataMember(Order = 4)]
        public Guid AccountId { get; set; }

		[DataMember(Order=5)]
		public ModificationReasone ModificationType { get; set; }

		public enum ModificationReasone
		{
			PositionClosed,
			MoneyTransactions
		}
	}

}
