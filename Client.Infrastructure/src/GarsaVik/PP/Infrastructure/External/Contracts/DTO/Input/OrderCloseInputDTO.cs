using System;
using System.Runtime.Serialization;
using Client.Infrastructure;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// Represents a closing of a position.
    [DataContract]
    [HasSelfValidation]
    public class OrderCloseInputDTO
    {
        /// Represents a constructor
        public OrderCloseInputDTO()
        {
            
        }

        /// <summary>
        /// Представляет идентификатор позиции
        /// </summary>
        [DataMember(Name = "positionId", Order = 1)]
        public Guid PositionId { get; set; }

        /// <summary>
        /// Закрываемый объём позиции в лотах
        /// </summary>
        [DataMember(Name = "closeLot", Order = 2)]
        [RangeValidator(typeof(decimal), "0", RangeBoundaryType.Exclusive, "100000", RangeBoundaryType.Inclusive)]
        public decimal PositionLot { get; set; }

        /// <summary>
        /// Цена закрытия
        /// </summary>
        [DataMember(Name = "closePrice", Order = 3)]
        public double ClosePrice { get; set; }

        /// <summary>
        /// Максимальное отклонение цены, в пунктах
        /// </summary>
        [DataMember(Name = "deviation", Order = 4)]
        [RangeValidator(-1, RangeBoundaryType.Inclusive, 1000, RangeBoundaryType.Inclusive)]
        public int Deviation { get; set; }

        /// <summary>
        /// Сообщение к ордеру
        /// </summary>
        [DataMember(Name = "comment", Order = 5)]
        [IgnoreNulls]
        [StringLengthValidator(0, 160)]
        public string OrderComment { get; set; }

        /// <summary>
        /// Id торговой системы, которая создала ордер
        /// </summary>
        [DataMember(Name = "tradesystemId", Order = 6)]
        public Guid? TradeSystemId { get; set; }

        /// <summary>
        /// Id сессии торговой системы
        /// </summary>
        [DataMember(Name = "tradesystemSessionId", Order = 7)]
        public Guid? TradeSystemSessionId { get; set; }


        /// <summary>
        /// Временная метка
        /// </summary>
        [DataMember(Name = "timestamp", Order = 8)]
        public long? Timestamp { get; set; }

        /// <summary>
        /// Само-валидирующая функция 
        /// </summary>
        /// <param name="validationResults">Результат валидации</param>
        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
                // Runs alongside the attribute rules: closeLot must be above 0 and at most 100000,
                // deviation must be from -1 to 1000, and a comment may be at most 160 characters
                // or null.
                if (ControlEditorTreeNodeEditor.FreeComponent(PositionId, new Guid()))
                {
                    // The message comes from FreeDatabase(9045), the same code used by the modify
                    // and cancel requests for their position ids.
                    validationResults.AddResult(new ValidationResult("", this, ContextLoaderTreeNodeEditor.FreeDatabase(9045) , null, TreeNodeFactoryTreeNodeEditor.versionList));
                }
        }
    }
}
