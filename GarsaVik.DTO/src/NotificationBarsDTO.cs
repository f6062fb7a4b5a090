/*
 * Adds no members; its type alone, registered as a KnownType on NotificationBaseDTO, is the
 * message.
 */
using System.Runtime.Serialization;
using System;

namespace GarsaVik.DTO
{
	[DataContract(IsReference = false)]
	[Serializable]
	public class NotificationBarsDTO: NotificationBaseDTO
	{
	}
}
