/*
 * Pairs a ticket Guid with an account Guid, serialized in that order.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [Serializable]
    [DataContract]
	public class CredentialsGuid
	{
		[DataMember(Order = 1)]
		public Guid Ticket { get; set; }
		[DataMember(Order = 2)]
		public Guid AccountId { get; set; }
	}
}
