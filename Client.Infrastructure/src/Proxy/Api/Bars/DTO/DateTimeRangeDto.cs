/*
 * Holds one start/end date pair, used in the range array of BarGetDto. Each date is sent as an
 * invariant-culture string by a private property that reads or writes the public DateTime.
 */
namespace Proxy.Api.Bars.DTO
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class DateTimeRangeDto
    {
        [DataMember(Name = "dateStart", Order = 1)]
        private string DateStartJson
        {
            get { return DateStart.ToString(CultureInfo.InvariantCulture); }
            set { DateStart = DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        public DateTime DateStart { get; set; }

        [DataMember(Name = "dateEnd", Order = 2)]
        private string DateEndJson
        {
            get { return DateEnd.ToString(CultureInfo.InvariantCulture); }
            set { DateEnd = DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The pair is not checked here; BarGetDto's validation reports a start later than the end.
        /// </summary>
        public DateTime DateEnd { get; set; }
    }
}
