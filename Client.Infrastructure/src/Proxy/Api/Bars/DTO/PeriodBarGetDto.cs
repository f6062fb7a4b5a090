/*
 * Describes a bar request for one instrument as a list of date frames, each a start date with a
 * frame count, plus a time count and a bar period. All four members are required when
 * deserializing, and the period is limited to enum values 1 to 6.
 */
namespace Proxy.Api.Bars.DTO
{
    using System;
    using System.Runtime.Serialization;

    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    using Proxy.Api.Bars.Enum;

    [DataContract]
    [HasSelfValidation]
    public class PeriodBarGetDto
    {
        [DataMember(IsRequired = true, Name = "financialInstrumentId", Order = 1)]
        public Guid InstrumentId { get; set; }

        [DataMember(IsRequired = true, Name = "timecount", Order = 2)]
        public uint TimeCount { get; set; }

        [DataMember(IsRequired = true, Name = "timeframe", Order = 3)]
        [RangeValidator(typeof(BarPeriod), "1", RangeBoundaryType.Inclusive, "6", RangeBoundaryType.Inclusive)]
        public BarPeriod TimeFrame { get; set; }

        [DataMember(IsRequired = true, Name = "dateFrames", Order = 4)]
        public DateFrameDto[] DateFrames { get; set; }
    }
}
