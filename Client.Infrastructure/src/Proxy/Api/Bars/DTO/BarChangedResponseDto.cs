/*
 * Carries a bar-change notice for one instrument: a timestamp, the affected date span and the bar
 * period. Both dates cross the wire as invariant-culture strings through private data members that
 * read and write the public DateMin and DateMax, so callers only handle DateTime values.
 */
namespace Proxy.Api.Bars.DTO
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    using Proxy.Api.Bars.Enum;

    [DataContract]
    public sealed class BarChangedResponseDto
    {
        [DataMember(Name = "financialInstrumentId", Order = 1)]
        public Guid InstrumentId { get; set; }

        [DataMember(Name = "timestamp", Order = 2)]
        public long Timestamp { get; set; }

        [DataMember(Name = "dateStart", Order = 3)]
        private string DateStartJson
        {
            // The invariant general format keeps whole seconds only, so fractions of a second and
            // the DateTimeKind are lost on a round trip.
            get { return DateMin.ToString(CultureInfo.InvariantCulture); }
            set { DateMin = DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        public DateTime DateMin { get; set; }
        
        [DataMember(Name = "dateEnd", Order = 4)]
        private string DateEndJson
        {
            get { return DateMax.ToString(CultureInfo.InvariantCulture); }
            set { DateMax = DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        public DateTime DateMax { get; set; }

        [DataMember(Name = "timeframe", Order = 5)]
        public BarPeriod TimeFrame { get; set; }
    }
}
