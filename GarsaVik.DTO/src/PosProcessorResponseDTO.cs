/*
 * Returns a group Guid and an account Guid, serialized in that order.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
	[Serializable]
	[DataContract]
	public class PosProcessorResponseDTO
	{
		[DataMember(Order = 1)]
		public Guid GroupId { get; set; }
		[DataMember(Order = 2)]
		public Guid AccountId { get; set; }
	}
}
