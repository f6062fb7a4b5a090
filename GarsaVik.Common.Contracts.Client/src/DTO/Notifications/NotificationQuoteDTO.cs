/*
 * Adds one price quote for an instrument to a notification. Data member orders 4 to 9 place these
 * members after any lower-ordered base members on the wire.
 */
namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    using global::System;
    using global::System.Runtime.Serialization;

    [Serializable]
    [DataContract]
	public class NotificationQuoteDTO : NotificationDTO
	{
		[DataMember(Order = 4)]
		public Guid InstrumentId { get; set; }

		[DataMember(Order = 5)]
		public DateTime Time { get; set; }

		[DataMember(Order = 6)]
		public PriceType Type { get; set; }

		[DataMember(Order = 7)]
		public double Price { get; set; }

		[DataMember(Order = 8)]
		public double Volume { get; set; }

		[DataMember(Order = 9)]
		public byte Identificator { get; set; }

		public override string ToString()
		{
			// Time, Price and Volume are formatted with the current culture.
			var res = string.Format("InstrumentId: {0} Time: {1} Ask: {2} Bid: {3} Volume: {4}, Identificator: {5}", InstrumentId, Time, Type, Price, Volume, Identificator);
			return res;
		}
	}
}
