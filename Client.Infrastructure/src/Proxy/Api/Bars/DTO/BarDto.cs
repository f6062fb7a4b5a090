/*
 * Represents one price bar: its time, open, close, high, low and volume, serialized by data
 * contract with a validation range on each numeric member. The time travels as an
 * invariant-culture string through a private property, and zero volume marks a bar as empty. Clone
 * makes a memberwise copy, which copies every value because all members are value types.
 */
namespace Proxy.Api.Bars.DTO
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.Serialization;

    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    [DebuggerDisplay("{TimeJson}, O/C: {Open}/{Close}, H/L: {High}/{Low}, V: {Volume}")]
    [DataContract]
    public sealed class BarDto
    {
        public DateTime Time { get; set; }

        /// <summary>
        /// Time is marked UTC both when written and when read, without converting the clock value,
        /// so a local time is sent unchanged but labelled UTC; only text read with an explicit offset
        /// or designator is converted to UTC.
        /// </summary>
        [DataMember(Name = "time", Order = 1)]
        private string TimeJson
        {
            get { return DateTime.SpecifyKind(Time, DateTimeKind.Utc).ToString(CultureInfo.InvariantCulture); }
            set { Time = DateTime.SpecifyKind(DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal), DateTimeKind.Utc); }
        }

        /// <summary>
        /// Prices are bounded from 0 to 1,000,000 inclusive, but the Enterprise Library validator
        /// only reports this when it is run against the object, not on assignment or
        /// deserialization.
        /// </summary>
        [RangeValidator(0d, RangeBoundaryType.Inclusive, 1000000d, RangeBoundaryType.Inclusive)]
        [DataMember(Name = "barOpenPrice", Order = 2)]
        public double Open { get; set; }

        [RangeValidator(0d, RangeBoundaryType.Inclusive, 1000000d, RangeBoundaryType.Inclusive)]
        [DataMember(Name = "barClosePrice", Order = 3)]
        public double Close { get; set; }

        [RangeValidator(0d, RangeBoundaryType.Inclusive, 1000000d, RangeBoundaryType.Inclusive)]
        [DataMember(Name = "barHighPrice", Order = 4)]
        public double High { get; set; }

        [DataMember(Name = "barLowPrice", Order = 5)]
        [RangeValidator(0d, RangeBoundaryType.Inclusive, 1000000d, RangeBoundaryType.Inclusive)]
        public double Low { get; set; }

        [DataMember(Name = "volume", Order = 6)]
        [RangeValidator(0L, RangeBoundaryType.Inclusive, 2000000000L, RangeBoundaryType.Inclusive)]
        public long Volume { get; set; }

        /// <summary>
        /// Only volume decides emptiness, so a bar with prices but zero volume still counts as
        /// empty.
        /// </summary>
        public bool IsEmpty => Volume == 0;

        public BarDto Clone()
        {
            return (BarDto)MemberwiseClone();
        }
    }
}
