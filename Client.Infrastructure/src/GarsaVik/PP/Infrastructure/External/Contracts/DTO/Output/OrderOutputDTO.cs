using System;
using System.Runtime.Serialization;

using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
	/// <summary>
	/// Контракт описывает экземпляр ордера.
	/// </summary>
	[DataContract]
	public class OrderOutputDTO
	{
		/// <summary>
		/// Deserialization does not call this constructor.
		/// </summary>
		public OrderOutputDTO()
		{
		}
		/// <summary>
		/// Id ордера.
		/// </summary>
		[DataMember(Name = "orderId", Order = 1)]
		public Guid OrderId { get; set; }

		/// <summary>
		/// Дата окончательного устаревания отложенного ордера. NULL, если ордер не в статусе "Поставлен в очередь" (Pending).
		/// </summary>
		[DataMember(Name = "orderExpiresAt", Order = 2)]
		public DateTime? OrderExpiresAt { get; set; }

		/// <summary>
		/// Макс. deviation в пп - отклонение цены от запрошенной, вплоть до которых ордер будет исполнен. Для отложенных ордеров (Pending, Limit, Stop или StopLimit) цена открытия опеределяется по текущему курсу ( OrderExecutionPrice).
		/// </summary>
		[DataMember(Name = "orderDeviation", Order = 3)]
		public int OrderDeviation { get; set; }

		/// <summary>
		/// Цена исполнения ордера.
		/// </summary>
		[DataMember(Name = "orderExecutionPrice", Order = 4)]
		public double? OrderExecutionPrice { get; set; }

		/// <summary>
		/// Запрошенная цена.
		/// </summary>
		[DataMember(Name = "orderAskedPrice", Order = 5)]
		public double OrderAskedPrice { get; set; }

		/// <summary>
		/// Тип ордера - Market (Рыночный, исполняется по любой цене, сформированной брокером), 
		///				 Limit (Лимитный, исполняется запрошенной клиентом цене или лучше), 
		///				 Stop (Отложенный по типу Stop, является отложенным рыночным ордером, который активизируется и становится на позицию, если цена достигает заданной), 
		///				 StopLimit (Отложенный по типу StopLimit, является отложенным лимитным ордером, который активизируется и становится на позицию, если цена достигает заданной)
		/// </summary>
		[DataMember(Name = "executionRule", Order = 6)]
		public ExecutionRuleEnumDTO ExecutionType { get; set; }

		/// <summary>
		/// Статус ордера.
		/// </summary>
		[DataMember(Name = "orderState", Order = 7)]
		public OrderStateEnumDTO OrderState { get; set; }

		/// <summary>
		/// Размер лота, который трейдер хочет торговать.
		/// </summary>
		[DataMember(Name = "orderAskedLot", Order = 8)]
		public decimal OrderAskedLot { get; set; }

		/// <summary>
		/// Дата и время постановки ордера в очередь.
		/// </summary>
		[DataMember(Name = "orderCreationDate", Order = 9)]
		public DateTime OrderCreationDate { get; set; }


		/// <summary>
		/// Дата исполнения (закрытия) ордера.
		/// </summary>
		[DataMember(Name = "orderExecutionDate", Order = 10)]
		public DateTime? OrderExecutionDate { get; set; }

		/// <summary>
		/// Timestamp - метка времени.
		/// </summary>
		[DataMember(Name = "timestamp", Order = 11)]
		public long? Timestamp { get; set; }

		/// <summary>
		/// Значимый коммендарий ордера или причига иного статуса, отличного от статуса Fill.
		/// </summary>
		[DataMember(Name = "orderComment", Order = 12)]
		public string OrderComment { get; set; }

		/// <summary>
		/// Id ТС.
		/// </summary>
		[DataMember(Name = "tradesystemId", Order = 13)]
		public Guid? TradeSystemId { get; set; }

		/// <summary>
		/// Id сессии ТС.
		/// </summary>
		[DataMember(Name = "tradesystemSessionId", Order = 14)]
		public Guid? TradeSystemSessionId { get; set; }

		/// <summary>
		/// Финансовый результат по ордеру.
		/// </summary>
		[DataMember(Name = "orderProfit", Order = 15)]
		public decimal? TradeResult { get; set; }

		/// <summary>
		/// Своп за ордер.
		/// </summary>
		[DataMember(Name = "orderSwap", Order = 16)]
		public decimal? Swap { get; set; }

		/// <summary>
		/// Причина закрытия ордера или позиции.
		/// </summary>
		[DataMember(Name = "orderCloseReason", Order = 17)]
		public OrderCloseReasonEnumDTO OrderCloseReason { get; set; }

		/// <summary>
		/// Комиссия по ордеру.
		/// </summary>
		[DataMember(Name = "orderCommission", Order = 18)]
		public decimal? OrderCommision { get; set; }

		/// <summary>
		/// Объем сделки по ордеру - величина лота, предварительно умноженная на действительно исполненное кол-во в ордере.
		/// </summary>
		[DataMember(Name = "orderExecutionLots", Order = 19)]
		public decimal? OrderExecutionLots { get; set; }
	}
}
