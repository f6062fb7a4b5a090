using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
	/// <summary>
	/// An absent serverAnswerType arrives as 0, which is Full. The range rule admits only 0 to 2,
	/// the defined Includes values, but no self-validation is declared here.
	/// </summary>
	[DataContract]
	public class PositionOpenInfoInputDTO
	{
        /// <summary>
        /// Тип возвращаемых объектов
        /// </summary>
        public enum Includes
        {
            /// <summary>
            /// Полный ответ
            /// </summary>
            Full = 0,
            /// <summary>
            /// Только позиции/заявки
            /// </summary>
            Position = 1,
            /// <summary>
            /// Только аккаунт
            /// </summary>
            Account = 2,
        }

	    /// <summary>
        /// Флаг вывода соединенной информации
        /// </summary>
        [RangeValidator(typeof(Includes), "0", RangeBoundaryType.Inclusive, "2", RangeBoundaryType.Inclusive)]
		[DataMember(Name = "serverAnswerType", Order = 1)]
	    public Includes ServerAnswerType { get; set; }


		/// <summary>
		///  Id позиции по которой запрашивается информация
		/// </summary>
		[DataMember(Name = "positionId", Order = 2)]
		public Guid? PositionId { get; set; } 		
	}
}
