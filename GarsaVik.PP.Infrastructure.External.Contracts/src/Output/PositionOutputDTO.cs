namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A position together with its orders. Unlike OrderOutputDTO, the commission and swap here are
    /// non-nullable, so they serialize as 0 when unset. MinStopLoss here is a nullable double,
    /// while IPammMinStopLossOutputDTO uses a nullable int. Orders may be null, which is written as
    /// nil and is different from an empty array.
    /// </summary>
    [DataContract]
    public class PositionOutputDTO
    {
        /// <summary>
        /// Идентификатор позиции
        /// </summary>
        [DataMember(Name = "positionId", Order = 1)]
        public Guid PositionId { get; set; }

        /// <summary>
        /// Комиссия
        /// </summary>
        [DataMember(Name = "positionCommission", Order = 2)]
        public decimal PositionCommision { get; set; }

        /// <summary>
        /// Идентификатор инструмента
        /// </summary>
        [DataMember(Name = "positionFinancialInstrumentId", Order = 3)]
        public Guid PositionFinancialInstrumentId { get; set; }

        /// <summary>
        /// Порядк. номер
        /// </summary>
        [DataMember(Name = "positionNumber", Order = 4)]
        public int PositionNumber { get; set; }

        /// <summary>
        /// Волшебный номер позиции
        /// </summary>
        [DataMember(Name = "positionMagicNumber", Order = 5)]
        public int? PositionMagicNumber { get; set; }

        /// <summary>
        /// Ордера
        /// </summary>
        [DataMember(Name = "orders", Order = 6)]
        public OrderOutputDTO[] Orders { get; set; }

        /// <summary>
        /// Свопы
        /// </summary>
        [DataMember(Name = "positionSwap", Order = 7)]
        public decimal Swap { get; set; }

        /// <summary>
        /// Идентификатор счета
        /// </summary>
        [DataMember(Name = "accountId", Order = 8)]
        public Guid AccountId { get; set; }

        /// <summary>
        /// Позиция открыта?
        /// </summary>
        [DataMember(Name = "positionIsOpen", Order = 9)]
        public bool IsOpen { get; set; }

        /// <summary>
        /// Таймштамп
        /// </summary>
        [DataMember(Name = "timestamp", Order = 10)]
        public long Timestamp { get; set; }

        /// <summary>
        /// Мин. стоп-лосс в пунктах
        /// </summary>
        [DataMember(Name = "minStopLoss", Order = 11)]
        public double? MinStopLoss { get; set; }
    }
}
