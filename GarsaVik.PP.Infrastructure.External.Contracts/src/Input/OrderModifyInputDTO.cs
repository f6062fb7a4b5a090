/*
 * Request to change an open position's comment, stop loss and take profit, optionally tagged with
 * a trade system and session. Enterprise Library validates it in two parts: the attribute
 * validators on the properties, and the self-validation method, which rejects an empty position
 * id.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    [DataContract]
    [HasSelfValidation]
    public class OrderModifyInputDTO
    {

        [DataMember(Order = 1, Name = "positionId")]
        public Guid PositionId { get; set; }

        [StringLengthValidator(0, 160)]
        [IgnoreNulls]
        [DataMember(Order = 2, Name = "comment")]
        public string OrderComment { get; set; }

        /// <summary>
        /// Null skips the range check, while a set value must be above 0 and at most 1,000,000, so
        /// 0 fails and 1000000 passes.
        /// </summary>
        [IgnoreNulls]
        [DataMember(Order = 3, Name = "stopLoss")]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000d, RangeBoundaryType.Inclusive)]
        public double? PositionStopLoss { get; set; }

        [DataMember(Order = 4, Name = "takeProfit")]
        [IgnoreNulls]
        [RangeValidator(0d, RangeBoundaryType.Exclusive, 1000000d, RangeBoundaryType.Inclusive)]
        public double? PositionTakeProfit { get; set; }

        [DataMember(Order = 5, Name = "tradesystemId")]
        public Guid? TradeSystemId { get; set; }

        [DataMember(Order = 6, Name = "tradesystemSessionId")]
        public Guid? TradeSystemSessionId { get; set; }

        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            if (PositionId == Guid.Empty)
            {
                // The result has an empty message and only the key "PositionId", so callers must
                // read the key, not the text.
                validationResults.AddResult(new ValidationResult("", this, "PositionId", null, null));
            }
        }
    }
}
