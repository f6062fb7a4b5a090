using System;
using System.Runtime.Serialization;
using Client.Infrastructure;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    ///<summary>
    /// Представляет информацию о создании ордера
    ///</summary>
    [DataContract]
    [HasSelfValidation]
    public class OrderOpenInputDTO
    {
        ///<summary>
        /// Represents a constructor of OrderOpenInputDTO
        ///</summary>
        public OrderOpenInputDTO()
        {

        }

        /// <summary>
        /// Представляет объем позиции в лотах
        /// </summary>
        [DataMember(Name = "orderLot", Order = 1)]
        [RangeValidator(typeof(decimal), "0", RangeBoundaryType.Exclusive, "1000000", RangeBoundaryType.Inclusive)]
        public decimal OrderLot { get; set; }

        /// <summary>
        /// Определяет правило исполнения позиции
        /// </summary>
        [DataMember(Name = "executionRule", Order = 2)]
        [RangeValidator(typeof(ExecutionRuleEnumDTO), "0", RangeBoundaryType.Inclusive, "5", RangeBoundaryType.Inclusive)]
        public ExecutionRuleEnumDTO OrderType { get; set; }

        /// <summary>
        /// Определяет цену открытия. Для рыночных ордеров цена игнорируется
        /// </summary>
        [DataMember(Name = "openPrice", Order = 3)]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000, RangeBoundaryType.Exclusive)]
        public double OrderOpenPrice { get; set; }

        /// <summary>
        /// Определяет дату окончания действия ордера отложенно исполнения. Если не указано, то действие ордера будет бессрочным
        /// </summary>
        [DataMember(Name = "expiresAt", Order = 4)]
        [RelativeDateTimeValidator(-1, DateTimeUnit.Year, RangeBoundaryType.Inclusive, 1000, DateTimeUnit.Year, RangeBoundaryType.Inclusive)]
        [IgnoreNulls]
        public DateTime? OrderExpiresAt { get; set; }

        /// <summary>
        /// Represents the identifier of financial instrument
        /// </summary>
        [DataMember(Name = "instrumentId", Order = 5)]
        public Guid OrderFinancialInstrumentId { get; set; }

        /// <summary>
        /// Value of stop loss
        /// </summary>
        [DataMember(Name = "stopLoss", Order = 6)]
        [IgnoreNulls]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000, RangeBoundaryType.Inclusive)]
        public double? PositionStopLoss { get; set; }

        /// <summary>
        /// Value of take profit
        /// </summary>
        [DataMember(Name = "takeProfit", Order = 7)]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000, RangeBoundaryType.Inclusive)]
        [IgnoreNulls]
        public double? PositionTakeProfit { get; set; }

        /// <summary>
        /// Represents the maximum price deviation
        /// </summary>
        [DataMember(Name = "deviation", Order = 8)]
        [RangeValidator(-1, RangeBoundaryType.Inclusive, 1000, RangeBoundaryType.Inclusive)]
        public int OrderDeviation { get; set; }

        /// <summary>
        /// Represents the comment to the order
        /// </summary>
        [DataMember(Name = "comment", Order = 9)]
        [StringLengthValidator(0, 160)]
        [IgnoreNulls]
        public string OrderComment { get; set; }

        /// <summary>
        /// Value of magic number
        /// </summary>
        [DataMember(Name = "magicNumber", Order = 10)]
        [RangeValidator(0, RangeBoundaryType.Inclusive, Int32.MaxValue, RangeBoundaryType.Inclusive)]
        [IgnoreNulls]
        public int? PositionMagicNumber { get; set; }

        /// <summary>
        /// Представляет идентификатор торговой системы
        /// </summary>
        [DataMember(Name = "tradesystemId", Order = 11)]
        public Guid? TradeSystemId { get; set; }

        /// <summary>
        /// Id сессии торговой системы
        /// </summary>
        [DataMember(Name = "tradesystemSessionId", Order = 12)]
        public Guid? TradeSystemSessionId { get; set; }

        /// <summary>
        /// Представляет уровень стоп-лосса в пунктах
        /// </summary>
        [DataMember(Name = "stopLossInPips", Order = 13)]
        [IgnoreNulls]
        [RangeValidator(0, RangeBoundaryType.Exclusive, 99999, RangeBoundaryType.Inclusive)]
        public int? PositionStopLossPip { get; set; }

        /// <summary>
        /// Представляет уровень тейк-профита в пунктах
        /// </summary>
        [DataMember(Name = "takeProfitInPips", Order = 14)]
        [RangeValidator(0, RangeBoundaryType.Exclusive, 99999, RangeBoundaryType.Inclusive)]
        [IgnoreNulls]
        public int? PositionTakeProfitPip { get; set; }

        /// <summary>
        /// Само-валидирующая функция 
        /// </summary>
        /// <param name="validationResults">Результат валидации</param>
        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            // The attribute rules require a lot above 0 and at most 1000000, and an execution rule
            // from 0 to 5.
            if (ControlEditorTreeNodeEditor.FreeComponent(OrderFinancialInstrumentId, new Guid()))
            {
                // Uses message code 9066, which differs from the 9045 used by the position-id
                // checks.
                validationResults.AddResult(new ValidationResult("", this, ContextLoaderTreeNodeEditor.FreeDatabase(9066), null, TreeNodeFactoryTreeNodeEditor.versionList));
            }
        }
    }
}
