/*
 * Adds two database connection strings, an NppIP and a dealer email to the inherited Id,
 * RestTicket and FriendlyName.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
	[Serializable]
	[DataContract]
	public class PpConfigurationDTO: BaseConfigDTO
	{
		[DataMember] public string DbTradeConStr { get; set; }
		[DataMember] public string DbRatingConStr { get; set; }
		[DataMember] public string NppIP { get; set; }
		[DataMember] public string DealerEmail { get; set; }

	}
}
