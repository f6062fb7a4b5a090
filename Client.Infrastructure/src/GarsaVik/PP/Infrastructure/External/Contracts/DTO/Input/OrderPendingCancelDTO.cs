using System;
using System.Runtime.Serialization;
using Client.Infrastructure;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// <summary>
    /// Отменяет ожидающий ордер
    /// </summary>
    [DataContract]
    [HasSelfValidation]
    public class OrderPendingCancelDTO
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public OrderPendingCancelDTO()
        {

        }

        /// <summary>
        /// Представляет идентификатор позиции
        /// </summary>
        [DataMember(Name = "positionId", Order = 1)]
        public Guid PositionId { get; set; }

        /// <summary>
        /// Id торговой системы, которая создала ордер
        /// </summary>
        [DataMember(Name = "tradesystemId", Order = 2)]
        public Guid? TradeSystemId { get; set; }

        /// <summary>
        /// Id сессии торговой системы
        /// </summary>
        [DataMember(Name = "tradesystemSessionId", Order = 3)]
        public Guid? TradeSystemSessionId { get; set; }

        /// <summary>
        /// Временная метка
        /// </summary>
        [DataMember(Name = "timestamp", Order = 4)]
        public long? Timestamp { get; set; }

        /// <summary>
        /// Само-валидирующая функция 
        /// </summary>
        /// <param name="validationResults">Результат валидации</param>
        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            // The only rule on a cancel request is this comparison of PositionId with new Guid(),
            // since no range attributes are present.
            if (ControlEditorTreeNodeEditor.FreeComponent(PositionId, new Guid()))
            {
                // Adds one result when the check above holds, with the same message code 9045 as
                // the close and modify requests.
                validationResults.AddResult(new ValidationResult("", this, ContextLoaderTreeNodeEditor.FreeDatabase(9045), null, TreeNodeFactoryTreeNodeEditor.versionList));
            }
        }
    }
}
