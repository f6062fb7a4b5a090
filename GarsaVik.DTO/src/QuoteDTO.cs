/*
 * Holds one price point for an instrument: time, price type, price, volume and a byte
 * identificator, serialized at Order 4 through 9.
 */
using System;

using GarsaVik.DTO;

namespace GarsaVik.DTO
{
	using System.Runtime.Serialization;

	[DataContract]
	[Serializable]
	public class QuoteDTO
	{
        [DataMember(Order = 4)]
        public Guid InstrumentId { get; set; }

		[DataMember(Order=5)]
		public DateTime Time{ get; set; }

		[DataMember(Order=6)]
		public PriceType Type { get; set; }

		[DataMember(Order=7)]
		public double Price { get; set; }

		[DataMember(Order=8)]
		public double Volume { get; set; }

		[DataMember(Order = 9)]
		public byte Identificator { get; set; }

        /// <summary>
        /// Builds one line of text from Time, Type, Price, Volume and Identificator, filled into
        /// placeholders 0 to 4 in that order.
        /// </summary>
        public override String ToString()
        {
            return String.Format("InstrumentId:  Time: {0} Ask: {1} Bid: {2} Volume: {3}, Identificator: {4}", Time, Type, Price, Volume, Identificator);
        }
        
	}
}
