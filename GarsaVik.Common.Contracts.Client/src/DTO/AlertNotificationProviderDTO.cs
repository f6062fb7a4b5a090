/*
 * Describes one alert notification provider: the class name it is keyed by, whether it is on, and
 * the lowest alert priority it accepts.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Infrastructure.Interfaces.Alerts;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	[DebuggerDisplay("{FullClassName}")]
	[DataContract(IsReference = true)]
	public class AlertNotificationProviderDTO : IDbEntity, IEditable
	{
		[DataMember]
		public Guid ID { get; set; }
		[DataMember]
		public string FullClassName { get; set; }
		[DataMember]
		public bool Enabled { get; set; }
		[DataMember]
		public AlertPriority MinimumAlertPriority { get; set; }
		[DataMember]
		public byte[] Timestamp { get; private set; }

		public AlertNotificationProviderDTO() { }

		/// <summary>
		/// Lets callers set the otherwise private-set timestamp.
		/// </summary>
		public AlertNotificationProviderDTO(byte[] timestamp)
		{
			Timestamp = timestamp;
		}
	}
}
