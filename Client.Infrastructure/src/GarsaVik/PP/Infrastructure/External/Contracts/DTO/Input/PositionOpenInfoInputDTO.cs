using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// <summary>
    /// Содержит параметры запроса состояния позиций
    /// </summary>
    [DataContract]
    public class PositionOpenInfoInputDTO
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public PositionOpenInfoInputDTO()
        {

        }
        /// <summary>
        /// Содержит тип ответа
        /// </summary>
        [RangeValidator(typeof(Includes),"0" ,RangeBoundaryType.Inclusive, "2", RangeBoundaryType.Inclusive)]
        [DataMember(Name = "serverAnswerType", Order = 1)]
        public Includes ServerAnswerType { get; set; }

        /// <summary>
        /// Представляет идентификатор позиции
        /// </summary>
        [DataMember(Name = "positionId", Order = 2)]
        public Guid? PositionId { get; set; }

        /// <summary>
        /// Тип ответа
        /// </summary>
        public enum Includes
        {
            /// <summary>
            /// Полная информация
            /// </summary>
            Full = 0,
            /// <summary>
            /// Только информация позиции
            /// </summary>
            Position = 1,
            /// <summary>
            /// только инф о счете
            /// </summary>
            Account = 2
        }
    }
}
