using ProtoBuf;

namespace GarsaVik.Client.Infrastructure.Protobuf
{
	/// <summary>
	/// Protobuf field numbers 1 to 7 identify each member on the wire; renaming is harmless but
	/// renumbering or reusing a number breaks existing saved rating files.
	/// </summary>
	[ProtoContract]
	public class ClientRatingDTO
	{
		/// <summary>
		/// Gets or sets the avatar.
		/// </summary>
		/// <value>
		/// The avatar.
		/// </value>
		[ProtoMember(1)]
		public byte[] Avatar { get; set; }

		/// <summary>
		/// Gets or sets the rating position.
		/// </summary>
		/// <value>
		/// The rating position.
		/// </value>
		[ProtoMember(2)]
		public int RatingPos { get; set; }

		/// <summary>
		/// Gets or sets the name of the nick.
		/// </summary>
		/// <value>
		/// The name of the nick.
		/// </value>
		[ProtoMember(3)]
		public string NickName { get; set; }

		/// <summary>
		/// Gets or sets the traderank.
		/// </summary>
		/// <value>
		/// The traderank.
		/// </value>
		[ProtoMember(4)]
		public decimal Traderank { get; set; }

		/// <summary>
		/// Gets or sets the reward.
		/// </summary>
		/// <value>
		/// The reward.
		/// </value>
		[ProtoMember(5)]
		public decimal Reward { get; set; }

		/// <summary>
		/// Gets or sets the name of the instrument.
		/// </summary>
		/// <value>
		/// The name of the instrument.
		/// </value>
		[ProtoMember(6)]
		public string InstrumentName { get; set; }

		/// <summary>
		/// Gets or sets the currency.
		/// </summary>
		/// <value>
		/// The currency.
		/// </value>
		[ProtoMember(7)]
		public string Currency { get; set; }
	}
}
