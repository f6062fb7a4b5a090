/*
 * Carries one price quote for an instrument: its time, its ask or bid side, price and volume,
 * serialized under the property names.
 */
using System;
using System.Runtime.Serialization;

namespace Proxy.Api.Bars.DTO
{
    [DataContract]
    public class QuoteDto
    {
        /// <summary>
        /// Ask is 1 and Bid is 2, so a default zero value matches neither member.
        /// </summary>
        public enum PriceType
        {
            Ask = 1,
            Bid = 2
        }

        [DataMember(Order = 1)]
        public Guid InstrumentId { get; set; }

        [DataMember(Order = 2)]
        public DateTime Time { get; set; }

        [DataMember(Order = 3)]
        public PriceType Type { get; set; }

        [DataMember(Order = 4)]
        public double Price { get; set; }

        [DataMember(Order = 5)]
        public double Volume { get; set; }
    }
}
