/*
 * Holds a provider's display name and description for one culture. Each row pairs a culture
 * identifier with the provider identifier and carries its own timestamp.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	[DataContract(IsReference = true)]
	[DebuggerDisplay("{Name}")]
	public class AlertNotificationProvidersLocalizationDTO : IDbEntity, IEditable
	{
		[DataMember]
		public Guid ID { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Description { get; set; }
		/// <summary>
		/// An integer culture key, unlike the Guid identifiers used elsewhere in this class.
		/// </summary>
		[DataMember]
		public int CultureID { get; set; }
		[DataMember]
		public Guid AlertNotificationProviderID { get; set; }
		[DataMember]
		public byte[] Timestamp { get; private set; }

		public AlertNotificationProvidersLocalizationDTO() { }

		/// <summary>
		/// The only way, other than deserialization, to set the private-set timestamp.
		/// </summary>
		public AlertNotificationProvidersLocalizationDTO(byte[] timestamp)
		{
			Timestamp = timestamp;
		}
	}
}
