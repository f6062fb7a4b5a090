/*
 * Request to cancel a pending order by position id, with an optional trade system, session and
 * timestamp. The self-validation method is the only check: it adds a result keyed "PositionId"
 * with an empty message when the id is Guid.Empty, and leaves the optional fields unchecked.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    [DataContract]
    [HasSelfValidation]
    public class OrderPendingCancelDTO
    {

        [DataMember(Order = 1, Name = "positionId")]
        public Guid PositionId { get; set; }

        [DataMember(Order = 2, Name = "tradesystemId")]
        public Guid? TradeSystemId { get; set; }

        [DataMember(Order = 3, Name = "tradesystemSessionId")]
        public Guid? TradeSystemSessionId { get; set; }

        [DataMember(Order = 4, Name = "timestamp")]
        public long? Timestamp { get; set; }

        [SelfValidation]
        public void Validation(ValidationResults validationResults)
        {
            if (PositionId == Guid.Empty)
            {
                validationResults.AddResult(new ValidationResult("", this, "PositionId", null, null));
            }
        }
    }
}
