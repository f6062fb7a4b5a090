namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    using System;
    using System.Runtime.Serialization;

    using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

    /// <summary>
    /// Wire contract for an instrument sent to external clients. The serializer uses the DataMember
    /// Name, not the property name, so renaming a property is safe but changing a Name or Order
    /// breaks existing clients. Members are written in ascending Order, and gaps in the numbering
    /// are allowed. Left and Right go out as baseCurrency and quotationCurrency. Scale is the
    /// number of decimal places for prices. LastAsk, LastBid and LastQuoteTime describe the latest
    /// tick.
    /// </summary>
    [DataContract]
    public class InstrumentOutputDTO
    {
        /// <summary>
        ///  Идентификатор инструмента
        /// </summary>
        [DataMember(Name = "instrumentId", Order = 1)]
        public Guid InstrumentId { get; set; }

        /// <summary>
        ///  Имя инструмента
        /// </summary>
        [DataMember(Name = "instrumentName", Order = 2)]
        public string InstrumentName { get; set; }

        /// <summary>
        /// Валюта левой части инструмента
        /// </summary>
        [DataMember(Name = "baseCurrency", Order = 4)]
        public CurrencyDTO Left { get; set; }

        /// <summary>
        /// Валюта правой части инструмента
        /// </summary>
        [DataMember(Name = "quotationCurrency", Order = 5)]
        public CurrencyDTO Right { get; set; }

        /// <summary>
        /// Порядковый номер
        /// </summary>
        [DataMember(Name = "number", Order = 6)]
        public int OrderNumber { get; set; }

        /// <summary>
        /// Количество знаков после запятой
        /// </summary>
        [DataMember(Name = "priceScale", Order = 7)]
        public int Scale { get; set; }

        /// <summary>
        /// Размер лота
        /// </summary>
        [DataMember(Name = "lotSize", Order = 8)]
        public int LotSize { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        [DataMember(Name = "description", Order = 9)]
        public string Description { get; set; }

        /// <summary>
        /// Ask последнего тика
        /// </summary>
        [DataMember(Name = "lastAsk", Order = 10)]
        public double LastAsk { get; set; }

        /// <summary>
        /// Bid последнего тика
        /// </summary>
        [DataMember(Name = "lastBid", Order = 11)]
        public double LastBid { get; set; }

        /// <summary>
        /// Время последнего тика
        /// </summary>
        [DataMember(Name = "lastQuoteTime", Order = 12)]
        public DateTime LastQuoteTime { get; set; }

        /// <summary>
        ///  Включен ли инструмент
        /// </summary>
        [DataMember(Name = "enabled", Order = 13)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Статус
        /// </summary>
        [DataMember(Name = "status", Order = 14)]
        public ActivationStatus Status { get; set; }
    }
}
