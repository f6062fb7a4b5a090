using ProtoBuf;

namespace GarsaVik.Client.Infrastructure.Protobuf
{
	/// <summary>
	/// Field number 1 must stay stable for saved rating files to keep deserializing.
	/// </summary>
	[ProtoContract]
	public class ClientTopRatingInfoDTO
	{
		/// <summary>
		/// Gets or sets the client rating.
		/// </summary>
		/// <value>
		/// The client rating.
		/// </value>
		[ProtoMember(1)]
		public ClientRatingDTO[] ClientRating { get; set; }
	}
}
