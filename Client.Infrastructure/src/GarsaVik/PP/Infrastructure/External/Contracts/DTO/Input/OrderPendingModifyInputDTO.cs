using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// <summary>
    /// Модифицирует ожидающий ордер
    /// </summary>
    [DataContract]
    public class OrderPendingModifyInputDTO
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public OrderPendingModifyInputDTO()
        {
            
        }

        /// <summary>
        /// Представляет идентификатор позиции
        /// </summary>
        [DataMember(Name = "positionId", Order = 1)]
        public Guid PositionId { get; set; }

        
        /// <summary>
        /// Объем позиции в лотах
        /// </summary>
        [DataMember(Name = "orderLot", Order = 2)]
        [RangeValidator(typeof(decimal), "0", RangeBoundaryType.Exclusive, "1000000", RangeBoundaryType.Inclusive)]
        public decimal OrderLot { get; set; }

        /// <summary>
        /// Уровень стоп-лосса
        /// </summary>
        [DataMember(Name = "stopLoss", Order = 3)]
        [IgnoreNulls]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000, RangeBoundaryType.Inclusive)]
        public double? PositionStopLoss { get; set; }

        /// <summary>
        /// Уровень тейк-профита
        /// </summary>
        [DataMember(Name = "takeProfit", Order = 4)]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000, RangeBoundaryType.Inclusive)]
        [IgnoreNulls]
        public double? PositionTakeProfit { get; set; }

        /// <summary>
        /// Дата истечения ордера
        /// </summary>
        [DataMember(Name = "orderExpiresAt", Order = 5)]
        [IgnoreNulls]
        [RelativeDateTimeValidator(-1, DateTimeUnit.Year, RangeBoundaryType.Inclusive, 1000, DateTimeUnit.Year, RangeBoundaryType.Inclusive)]
        public DateTime? OrderExpiresAt { get; set; }

        /// <summary>
        /// Максимальное отклонение цены, в пунктах
        /// </summary>
        [DataMember(Name = "deviation", Order = 6)]
        [RangeValidator(-1, RangeBoundaryType.Inclusive, 1000, RangeBoundaryType.Inclusive)]
        public int OrderDeviation { get; set; }

        /// <summary>
        /// Текущая цена
        /// </summary>
        [DataMember(Name = "orderAskedPrice", Order = 7)]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000, RangeBoundaryType.Inclusive)]
        public double OrderAskedPrice { get; set; }

        /// <summary>
        /// Сообщение к ордеру
        /// </summary>
        [DataMember(Name = "comment", Order = 8)]
        [IgnoreNulls]
        [StringLengthValidator(0, 160)]
        public string OrderComment { get; set; }

        /// <summary>
        /// Id торговой системы, которая создала ордер
        /// </summary>
        [DataMember(Name = "tradesystemId", Order = 9)]
        public Guid? TradeSystemId { get; set; }

        /// <summary>
        /// Id сессии торговой системы
        /// </summary>
        [DataMember(Name = "tradesystemSessionId", Order = 10)]
        public Guid? TradeSystemSessionId { get; set; }
    }
}
