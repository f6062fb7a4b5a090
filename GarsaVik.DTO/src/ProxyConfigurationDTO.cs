/*
 * Adds only an NppIP string to the base configuration members.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
	[Serializable]
	[DataContract]
	public class ProxyConfigurationDTO: BaseConfigDTO
	{
		[DataMember]public string NppIP { get; set; }
	}
}
