/*
 * Abstract base for configuration contracts. Its members carry no Name or Order, so they serialize
 * under their property names.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
	[Serializable]
	[DataContract]
	public abstract class BaseConfigDTO
    {
		[DataMember] public Guid Id { get; set; }
		[DataMember] public string RestTicket { get; set; }
		[DataMember] public string FriendlyName { get; set; }
    }
}
