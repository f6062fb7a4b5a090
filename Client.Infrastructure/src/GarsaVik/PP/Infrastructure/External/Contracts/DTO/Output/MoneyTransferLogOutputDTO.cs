using System;
using System.Runtime.Serialization;

using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
	/// <summary>
	/// Контракт описывает экземпляр лога операций операций с балансом - внесения и снятия средств со счета трейдера. 
	/// </summary>
	[DataContract]
	public class MoneyTransferLogOutputDTO
	{
		/// <summary>
		/// Instances received from the wire skip this constructor.
		/// </summary>
		public MoneyTransferLogOutputDTO()
		{
		}

		/// <summary>
		/// Тип операции с балансом.
		/// </summary>
		[DataMember(Name = "balanceAction", Order = 1)]
		public BalanceActionEnumDTO BalanceAction { get; set; }

		/// <summary>
		/// Изменение баланса (положительное - если внесение средств, отрицательное - если снятие средств).
		/// </summary>
		[DataMember(Name = "actionValue", Order = 2)]
		public decimal ActionValue { get; set; }

		/// <summary>
		/// Состояние баланса счета трейдера после операции.
		/// </summary>
		[DataMember(Name = "balanceValue", Order = 3)]
		public decimal BalanceValue { get; set; }

		/// <summary>
		/// Дата и время операции
		/// </summary>
		[DataMember(Name = "actionDate", Order = 4)]
		public DateTime ActionDate { get; set; }

		/// <summary>
		///  Комментарий к операции с балансом
		/// </summary>
		[DataMember(Name = "actionDescription", Order = 5)]
		public string ActionDescription { get; set; }

		/// <summary>
		/// Порядок сортировки.
		/// </summary>
		[DataMember(Name = "number", Order = 6)]
		public int Number { get; set; }

		/// <summary>
		/// Id операции с балансом.
		/// </summary>
		[DataMember(Name = "balanceActionId", Order = 7)]
		public Guid BalanceActionId { get; set; }
	}
}
