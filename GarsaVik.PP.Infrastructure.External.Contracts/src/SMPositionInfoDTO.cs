using System;
using System.Runtime.Serialization;
using GarsaVik.DTO;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    /// <summary>
    /// Orders 9 and 10 are not used; DataContractSerializer writes members by Order, so renumbering
    /// changes where a member appears in serialized output.
    /// </summary>
    [DataContract]
    public class SMPositionInfoDTO
    {
        /// <summary>
        /// Идентификатор позиции (ordersGroupId)
        /// </summary>
        [DataMember(Order = 1)]
        public Guid PositionId { get; set; }

        /// <summary>
        /// Идентификатор счета, с которого открыта сделка
        /// </summary>
        [DataMember(Order = 2)]
        public Guid AccountId { get; set; }

        /// <summary>
        /// Комиссия по сделке
        /// </summary>
        [DataMember(Order = 3)]
        public decimal Comission { get; set; }

        /// <summary>
        /// Swap-платежи (свопы) по сделке (OverNight)
        /// </summary>
        [DataMember(Order = 4)]
        public decimal OverNight { get; set; }

        /// <summary>
        /// План. номер ордера по счету
        /// </summary>
        [DataMember(Order = 5)]
        public int Number { get; set; }

        /// <summary>
        /// Сумма под рыночным риском (Маржа по сделке)
        /// </summary>
        [DataMember(Order = 6)]
        public decimal Margin { get; set; }

        /// <summary>
        /// GUID Торгового правила
        /// </summary>
        [DataMember(Order = 7)]
        public Guid TradeRuleID { get; set; }

        /// <summary>
        /// Magic Number
        /// </summary>
        [DataMember(Order = 8)]
        public Int32? MagicNumber { get; set; }

        /// <summary>
        /// Лицевой счет, который открыт в организации. Это поле опционально, может быть null.
        /// </summary>
        [DataMember(Order = 11)]
        public string AccountNumber { get; set; }

        /// <summary>
        /// Цена открытия. Может иметь значение либо NULL
        /// </summary>
        [DataMember(Order = 12)]
        public Double? OpenPrice { get; set; }

        /// <summary>
        /// Цена закрытия. Может иметь значение либо NULL
        /// </summary>
        [DataMember(Order = 13)]
        public Double? ClosePrice { get; set; }

        /// <summary>
        /// Cумма объема всех ордеров группы на открытие
        /// </summary>
        [DataMember(Order = 14)]
        public decimal? OpenLots { get; set; }

        /// <summary>
        /// Cумма объема всех ордеров группы на закрытие
        /// </summary>
        [DataMember(Order = 15)]
        public decimal? CloseLots { get; set; }

        /// <summary>
        /// Timestamp (byte[8])
        /// </summary>
        [DataMember(Order = 16)]
        public byte[] Timestamp { get; set; }

        /// <summary>
        /// Уплаченная часть комиссии. Необходимо для корректного формирования истории.
        /// </summary>
        [DataMember(Order = 17)]
        public decimal? ComissionPaid { get; set; }

        /// <summary>
        /// Полный результат позиции(P&L) в USD
        /// </summary>
        [DataMember(Order = 18)]
        public decimal? TradeResult { get; set; }

        /// <summary>
        /// Уплаченная часть свопов. Необходимо для корректного формирования истории.
        /// </summary>
        [DataMember(Order = 19)]
        public decimal? OverNightPaid { get; set; }

        /// <summary>
        /// Показывает была ли позиция частично/полностью закрыта.
        /// </summary>
        [DataMember(Order = 20)]
        public bool IsPartialClosed { get; set; }

        /// <summary>
        /// Тип ордера
        /// </summary>
        [DataMember(Order = 21)]
        public ExecutionRuleEnumDTO ExecutionRule { get; set; }

        /// <summary>
        /// Время(на сервере) открытия ордерной группы 
        /// </summary>
        [DataMember(Order = 22)]
        public DateTime OpenTime { get; set; }

        /// <summary>
        /// Время(на сервере) закрытия ордерной группы
        /// </summary>
        [DataMember(Order = 23)]
        public DateTime? CloseTime { get; set; }

        /// <summary>
        /// Имя инструмента позиции
        /// </summary>
        [DataMember(Order = 24)]
        public string InstrumentName { get; set; }

        /// <summary>
        /// Non-nullable, unlike TradeResult, so a position with no profit set still serializes as
        /// 0.
        /// </summary>
        [DataMember(Order = 25)]
        public decimal Profit { get; set; }

        /// <summary>
        /// Объём позиции
        /// </summary>
        public decimal? Lots { get { return OpenLots - CloseLots; } }

        /// <summary>
        /// Neither this nor Lots has DataMember, so both are computed on read and never serialized.
        /// Lots is null when OpenLots or CloseLots is null, otherwise e.g. 5 - 2 = 3. GetName
        /// returns null for a value outside ExecutionRuleEnumDTO.
        /// </summary>
        public string ExecutionRuleName { get { return Enum.GetName(typeof(ExecutionRuleEnumDTO), ExecutionRule); } }
    }
}
