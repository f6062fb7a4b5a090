namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    using System;
    using System.Runtime.Serialization;

    using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

    /// <summary>
    /// An order as seen by external clients. Nullable members stay null until the order has the
    /// matching data, such as an execution date, price, profit, swap, commission or executed
    /// volume. Null is serialized as an explicit nil rather than omitted. Prices are double while
    /// volumes and money are decimal. Changing a Name or Order breaks existing clients.
    /// </summary>
    [DataContract]
    public class OrderOutputDTO
    {
        /// <summary>
        /// Идентификатор ордера
        /// </summary>
        [DataMember(Name = "orderId", Order = 1)]
        public Guid OrderId { get; set; }

        /// <summary>
        /// Дата экспирации ордера
        /// </summary>
        [DataMember(Name = "orderExpiresAt", Order = 2)]
        public DateTime? OrderExpiresAt { get; set; }

        /// <summary>
        /// Слиппеж
        /// </summary>
        [DataMember(Name = "orderDeviation", Order = 3)]
        public int OrderDeviation { get; set; }

        /// <summary>
        /// Цена исполнения ордера
        /// </summary>
        [DataMember(Name = "orderExecutionPrice", Order = 4)]
        public double? OrderExecutionPrice { get; set; }

        /// <summary>
        /// Цена обозначенная пользователем
        /// </summary>
        [DataMember(Name = "orderAskedPrice", Order = 5)]
        public double OrderAskedPrice { get; set; }

        /// <summary>
        /// Тип ордера
        /// </summary>
        [DataMember(Name = "executionRule", Order = 6)]
        public ExecutionRuleEnumDTO ExecutionType { get; set; }

        /// <summary>
        /// Состояние ордера
        /// </summary>
        [DataMember(Name = "orderState", Order = 7)]
        public OrderStateEnumDTO OrderState { get; set; }

        /// <summary>
        /// Объем ордера
        /// </summary>
        [DataMember(Name = "orderAskedLot", Order = 8)]
        public decimal OrderAskedLot { get; set; }

        /// <summary>
        /// Дата создания ордера
        /// </summary>
        [DataMember(Name = "orderCreationDate", Order = 9)]
        public DateTime OrderCreationDate { get; set; }

        /// <summary>
        /// Дата исполнения ордера
        /// </summary>
        [DataMember(Name = "orderExecutionDate", Order = 10)]
        public DateTime? OrderExecutionDate { get; set; }

        /// <summary>
        /// Таймштамп ордера
        /// </summary>
        [DataMember(Name = "timestamp", Order = 11)]
        public long? Timestamp { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>
        [DataMember(Name = "orderComment", Order = 12)]
        public string OrderComment { get; set; }

        /// <summary>
        /// Торговая система по которой был открыт ордер
        /// </summary>
        [DataMember(Name = "tradesystemId", Order = 13)]
        public Guid? TradeSystemId { get; set; }

        /// <summary>
        /// Торговая сессия по которой был открыт ордер
        /// </summary>
        [DataMember(Name = "tradesystemSessionId", Order = 14)]
        public Guid? TradeSystemSessionId { get; set; }

        /// <summary>
        /// Результат торговли
        /// </summary>
        [DataMember(Name = "orderProfit", Order = 15)]
        public decimal? TradeResult { get; set; }

        /// <summary>
        /// Своп
        /// </summary>
        [DataMember(Name = "orderSwap", Order = 16)]
        public decimal? Swap { get; set; }

        /// <summary>
        /// Причина закрытия
        /// </summary>
        [DataMember(Name = "orderCloseReason", Order = 17)]
        public OrderCloseReasonEnumDTO OrderCloseReason { get; set; }

        /// <summary>
        /// Комиссия
        /// </summary>
        [DataMember(Name = "orderCommission", Order = 18)]
        public decimal? OrderCommision { get; set; }

        /// <summary>
        /// Исполненный объем
        /// </summary>
        [DataMember(Name = "orderExecutionLots", Order = 19)]
        public decimal? OrderExecutionLots { get; set; }
    }
}
