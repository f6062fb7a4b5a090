using System;
using System.Runtime.Serialization;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
	/// <summary>
	/// Enterprise Library runs [SelfValidation] methods only on types marked with
	/// HasSelfValidation. Attribute rules also apply: closeLot must be above 0 and at most 100000,
	/// deviation from -1 to 1000, and a non-null comment at most 160 characters. closePrice has no
	/// range rule.
	/// </summary>
	[HasSelfValidation]
	[DataContract(Name = "OrderCloseInputDTO")]
    public class OrderCloseInputDTO
    {
		/// <summary>Идентификатор позиции должен быть не равен Guid.Empty</summary>
		[DataMember(Name = "positionId", Order = 1)]
		public Guid PositionId { get; set; }

    	/// <summary>Количество лотов для закрытия позиции</summary>
		[DataMember(Name = "closeLot", Order = 2)]
        [RangeValidator(typeof(decimal), "0", RangeBoundaryType.Exclusive, "100000", RangeBoundaryType.Inclusive)]
        public decimal PositionLot { get; set; }

        /// <summary>
        /// закрытия позиции. Если позиция закрывается по рынку, то => 0
        /// </summary>
        [DataMember(Name = "closePrice", Order = 3)]
        public double ClosePrice { get; set; }

        /// <summary>
		/// Максимальное проскальзывание цены.Передается в пунктах. Знак минус приходит с клиента, если позицию необходимо закрыть по цене выше запрошенной.
        /// </summary>
        [DataMember(Order = 4, Name = "deviation")]
        [RangeValidator(-1, RangeBoundaryType.Inclusive, 1000, RangeBoundaryType.Inclusive)]
        public int Deviation { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>
    	[DataMember(Name = "comment", Order = 5)]
		[IgnoreNulls]
		[StringLengthValidator(0, 160)]
		public string OrderComment { get; set; }

        /// <summary>
        /// Идентификатор тороговой системы, < Guid
        /// </summary>
        [DataMember(Order = 6, Name = "tradesystemId")]
        public Guid? TradeSystemId { get; set; }

        /// <summary>
        /// Идетификатор сессии торговой системы 
        /// </summary>
        [DataMember(Order = 7, Name = "tradesystemSessionId")]
        public Guid? TradeSystemSessionId { get; set; }

        /// <summary>
        /// Идентификатор транзакции
        /// </summary>
        [DataMember(Order = 8, Name = "timestamp")]
        public Int64? Timestamp { get; set; }


        #region SelfValidation

		/// <summary>
		/// Any result added to the collection passed in marks the whole message invalid.
		/// </summary>
		[SelfValidation] //атрибут обязателен, иначе валидация будет игнорироваться
		public void Validation(ValidationResults validationResults)
        {
			// Guid is a value type, so a message without positionId arrives as Guid.Empty. This
			// check rejects a missing id as well as an explicit empty one, reported against the
			// PositionId member.
			if (PositionId == Guid.Empty)
				validationResults.AddResult(new ValidationResult("", this, "PositionId", null, null));
        }

        #endregion
    }
}
