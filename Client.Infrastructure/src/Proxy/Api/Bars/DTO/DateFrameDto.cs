/*
 * Pairs a start date with a frame count. The date travels as an invariant-culture string through a
 * private property that sets DateStart.
 */
namespace Proxy.Api.Bars.DTO
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    [DataContract]
    public class DateFrameDto
    {
        [DataMember(Name = "dateStart", Order = 1)]
        private string DateStartJson
        {
            get
            {
                return this.DateStart.ToString(CultureInfo.InvariantCulture);
            }

            set
            {
                // Text that cannot be parsed makes this throw a FormatException.
                this.DateStart = DateTime.Parse(value, CultureInfo.InvariantCulture);
            }
        }

        public DateTime DateStart { get; set; }

        [DataMember(Name = "frames", Order = 2)]
        public int Frames { get; set; }
    }
}
