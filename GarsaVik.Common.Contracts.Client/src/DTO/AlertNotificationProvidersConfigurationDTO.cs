/*
 * Holds one name/value configuration entry that belongs to an alert notification provider, linked
 * to it by that provider's identifier.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	[DebuggerDisplay("{FullClassName}")]
	[DataContract(IsReference = true)]
	public class AlertNotificationProvidersConfigurationDTO : IDbEntity, IEditable
	{
		[DataMember]
		public Guid ID { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Value { get; set; }
		[DataMember]
		public byte[] Timestamp { get; private set; }
		/// <summary>
		/// The link to the owning provider is held as an identifier only, not as a nested provider
		/// object.
		/// </summary>
		[DataMember]
		public Guid AlertNotificationProviderID { get; set; }
	}
}
