/*
 * Carries a request to change an existing position's comment, stop-loss and take-profit levels,
 * along with the trading-system and session ids. Enterprise Library validation checks the
 * attribute rules on each property. A null comment or null level is skipped, and a level must be
 * above 0 and at most 1,000,000, so 0 fails and 1,000,000 passes. HasSelfValidation makes the
 * validator also run Validation, which can add one more result.
 */
using System;
using System.Runtime.Serialization;
using Client.Infrastructure;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// <summary>
    /// Содержит информацию для модификации сделки 
    /// </summary>
    [DataContract]
    [HasSelfValidation]
    public class OrderModifyInputDTO
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public OrderModifyInputDTO()
        {

        }
        /// <summary>
        /// Представляет идентификатор сделки
        /// </summary>
        [DataMember(Name = "positionId", Order = 1)]
        public Guid PositionId { get; set; }

        /// <summary>
        /// Комментарий к сделке
        /// </summary>
        [DataMember(Name = "comment", Order = 2)]
        [StringLengthValidator(0, 160)]
        [IgnoreNulls]
        public string OrderComment { get; set; }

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
        /// Представляет идентификатор торговой системы
        /// </summary>
        [DataMember(Name = "tradesystemId", Order = 5)]
        public Guid? TradeSystemId { get; set; }

        /// <summary>
        /// Представляет уникальный идентификатор торговой сессии
        /// </summary>
        [DataMember(Name = "tradesystemSessionId", Order = 6)]
        public Guid? TradeSystemSessionId { get; set; }

        /// <summary>
        /// Самовалидирующий метод
        /// </summary>
        /// <param name="validationResults">Результат валидации</param>
        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            // Runs during validation after the attribute checks are set up, passing PositionId and
            // a default-constructed Guid to FreeComponent. The outcome of that call alone decides
            // whether a result is added.
            if (ControlEditorTreeNodeEditor.FreeComponent(PositionId, new Guid()))
            {
                // Adds a result with an empty message, this object as target and a key from
                // FreeDatabase(9045). The tag is null and the validator is versionList; any added
                // result makes the whole DTO report as invalid.
                validationResults.AddResult(new ValidationResult("", this,  ContextLoaderTreeNodeEditor.FreeDatabase(9045), null, TreeNodeFactoryTreeNodeEditor.versionList));                                                               
            }           
        }
    }
}
