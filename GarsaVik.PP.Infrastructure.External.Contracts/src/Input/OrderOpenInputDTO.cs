using System;
using System.Runtime.Serialization;
using GarsaVik.Server.DTO;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
	/// <summary>
	/// This type needs HasSelfValidation for its [SelfValidation] method to run. openPrice is not
	/// nullable and must be strictly between 0 and 1000000, so 0 or an absent value fails. orderLot
	/// must be above 0 and at most 1000000, and executionRule must have an underlying value from 0
	/// to 5.
	/// </summary>
	[HasSelfValidation]
	[DataContract(Name = "OrderOpenInputDTO")]
    public class OrderOpenInputDTO
    {
        /// <summary>
        /// Объем позиции
        /// </summary>
        [RangeValidator(typeof(decimal), "0", RangeBoundaryType.Exclusive, "1000000", RangeBoundaryType.Inclusive)]
		[DataMember(Name = "orderLot", Order = 1)]
    	public decimal OrderLot { get; set; }

    	/// <summary>
        /// Тип исполнения позиции
        /// </summary>
        [RangeValidator(typeof(ExecutionRuleEnumDTO), "0", RangeBoundaryType.Inclusive, "5", RangeBoundaryType.Inclusive)]
		[DataMember(Name = "executionRule", Order = 2)]
    	public ExecutionRuleEnumDTO OrderType { get; set; }

    	/// <summary>
    	/// Цена установки заявки
    	/// </summary>
        [RangeValidator(0.0, RangeBoundaryType.Exclusive, 1000000.0, RangeBoundaryType.Exclusive)]
    	[DataMember(Name = "openPrice", Order = 3)]
    	public double OrderOpenPrice { get; set; }

    	/// <summary>
        /// Дата окончания действия заявки
        /// </summary>
		[DataMember(Name = "expiresAt", Order = 4)]
        [RelativeDateTimeValidator(-1, DateTimeUnit.Year, RangeBoundaryType.Inclusive, 1000, DateTimeUnit.Year, RangeBoundaryType.Inclusive)]
        [IgnoreNulls]
        public DateTime? OrderExpiresAt { get; set; }

    	/// <summary>
        /// Записи таблицы Instruments для которых открывается позиция
        /// </summary>
		[DataMember(Name = "instrumentId", Order = 5)]
    	public Guid OrderFinancialInstrumentId { get; set; }
        
        /// <summary>
        /// Уровень открытия Stop
        /// </summary>
		[DataMember(Name = "stopLoss", Order = 6)]
        [RangeValidator(0.0, RangeBoundaryType.Exclusive, 1000000.0, RangeBoundaryType.Inclusive)]
		[IgnoreNulls]
    	public double? PositionStopLoss { get; set; }

    	/// <summary>
        /// Уровнь открытия Tak-Profit
        /// </summary>
        [RangeValidator(0.0, RangeBoundaryType.Exclusive, 1000000.0, RangeBoundaryType.Inclusive)]
		[DataMember(Name = "takeProfit", Order = 7)]
		[IgnoreNulls]
    	public double? PositionTakeProfit { get; set; }

        /// <summary>
        /// Приемлимое отклонение заявки от цены. Если = -1, то заявка исполняется только паоследовательно. Если = 0, то исполняется только по указанной цене.
        /// </summary>
		[DataMember(Name = "deviation", Order = 8)]
		[RangeValidator(-1, RangeBoundaryType.Inclusive, 1000, RangeBoundaryType.Inclusive)]
		public int OrderDeviation { get; set; }

    	/// <summary>
        /// Комментарий
        /// </summary>
		[DataMember(Name = "comment", Order = 9)]
		[IgnoreNulls]
		[StringLengthValidator(0, 160)]
		public string OrderComment { get; set; }

    	/// <summary>
    	/// Магик номер позиции
    	/// </summary>
        [RangeValidator(0, RangeBoundaryType.Inclusive, Int32.MaxValue, RangeBoundaryType.Inclusive)]
		[DataMember(Name = "magicNumber", Order = 10)]
		[IgnoreNulls]
    	public int? PositionMagicNumber { get; set; }

    	/// <summary>
    	/// Идентификатор торговой системы
    	/// </summary>
		[DataMember(Order = 11, Name = "tradesystemId")]
    	public Guid? TradeSystemId { get; set; }

        /// <summary>
        /// Идетификатор сессии торговой системы 
        /// </summary>
        [DataMember(Order = 12, Name = "tradesystemSessionId")]
        public Guid? TradeSystemSessionId { get; set; }

        /// <summary>
        /// Стоп лосс в Pip'ах
        /// </summary>
    	[DataMember(Order = 13, Name = "stopLossInPips")]
        [RangeValidator(0, RangeBoundaryType.Exclusive, 99999, RangeBoundaryType.Inclusive)]
		[IgnoreNulls]
    	public int? PositionStopLossPip { get; set; }

        /// <summary>
        /// Тейк профит в Pip'ах
        /// </summary>
    	[DataMember(Order = 14, Name = "takeProfitInPips")]
        [RangeValidator(0, RangeBoundaryType.Exclusive, 99999, RangeBoundaryType.Inclusive)]
		[IgnoreNulls]
    	public int? PositionTakeProfitPip { get; set; }
        
        #region SelfValidation

		/// <summary>
		/// Null optional fields are skipped by their validators through IgnoreNulls. When present,
		/// expiresAt must fall from one year before to 1000 years after validation time, stop-loss
		/// and take-profit prices above 0 up to 1000000, pip values from 1 to 99999, and the magic
		/// number at least 0.
		/// </summary>
		[SelfValidation] //атрибут обязателен, иначе валидация будет игнорироваться
		public void Validation(ValidationResults validationResults)
        {
            // An instrumentId missing from the message deserializes to Guid.Empty, so the empty
            // value is rejected here under the OrderFinancialInstrumentId member.
            if (OrderFinancialInstrumentId == Guid.Empty)
                validationResults.AddResult(new ValidationResult("", this, "OrderFinancialInstrumentId", null, null));
        }

        #endregion
    }
}
