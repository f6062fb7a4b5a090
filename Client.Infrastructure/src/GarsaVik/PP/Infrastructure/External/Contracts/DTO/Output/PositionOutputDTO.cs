using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
	/// <summary>
	/// Контракт описывает экземпляр открытой позиции. В любой точке времени по одному счету и инструменту может быть открыта лишь одна позиция. Принадлежность ордера по инструменту и счету к той или иной позиции опеределяется лишь фактами их совпадения по этим инструментам, но не посредством ссылки (как, например, позиция на integral НЕ содержит ссылок на ордера из нее).
	/// Кроме того, принадлежность объекта "Позиция" к конкретному счету также определяется лишь фактом их совпадения между собой, посредством ссылки на счет ID (в связи с архитектурой данного решения на Интеграл).
	/// </summary>
	[DataContract]
	public class PositionOutputDTO
	{
		/// <summary>
		/// Received instances bypass this constructor, so Orders may arrive null rather than empty.
		/// </summary>
		public PositionOutputDTO() { }

		/// <summary>
		/// Id позиции.
		/// </summary>
		[DataMember(Name = "positionId", Order = 1)]
		public Guid PositionId { get; set; }

		/// <summary>
		/// Комиссия по позиции.
		/// </summary>
		[DataMember(Name = "positionCommission", Order = 2)]
		public decimal PositionCommision { get; set; }

		/// <summary>
		///  Id инструмента по позиции.
		/// </summary>
		[DataMember(Name = "positionFinancialInstrumentId", Order = 3)]
		public Guid PositionFinancialInstrumentId { get; set; }

		/// <summary>
		///  Порядок сортировки.
		/// </summary>
		[DataMember(Name = "positionNumber", Order = 4)]
		public int PositionNumber { get; set; }

		/// <summary>
		///  Идентификационный номер позиции. Имеет смысл только при торговле через терминал MT4.
		/// </summary>
		[DataMember(Name = "positionMagicNumber", Order = 5)]
		public int? PositionMagicNumber { get; set; }

		/// <summary>
		///  Лог действий с позицией - ордера.
		/// </summary>
		[DataMember(Name = "orders", Order = 6)]
		public OrderOutputDTO[] Orders { get; set; }

		/// <summary>
		/// Своп по позиции.
		/// </summary>
		[DataMember(Name = "positionSwap", Order = 7)]
		public decimal Swap { get; set; }

		/// <summary>
		/// Id Счета.
		/// </summary>
		[DataMember(Name = "accountId", Order = 8)]
		public Guid AccountId { get; set; }

		/// <summary>
		/// Позиция открыта или закрыта.
		/// </summary>
		[DataMember(Name = "positionIsOpen", Order = 9)]
		public bool IsOpen { get; set; }

		/// <summary>
		/// Метка времени последней модификации (закрытия) позиции.
		/// </summary>
		[DataMember(Name = "timestamp", Order = 10)]
		public long Timestamp { get; set; }

		/// <summary>
		/// Минимальный StopLoss, выраженный в пп, при котором разрешено открытие данной позиции
		/// </summary>
		[DataMember(Name = "minStopLoss", Order = 11)]
		public double? MinStopLoss { get; set; }
	}
}
