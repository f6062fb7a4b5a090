/*
 * Carries one alert across the data-contract boundary: its identifier, caption, text, category,
 * priority and time, plus a byte-array timestamp, all marked as data members.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Infrastructure.Interfaces.Alerts;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	[DebuggerDisplay("{ID}")]		
	[DataContract]
	public class AlertDTO : IDbEntity, IEditable
	{
		#region Properties
		[DataMember]
		public Guid ID { get; set; }
		[DataMember]
		public string Caption { get; set; }
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public AlertCategory AlertCategory { get; set; }
		[DataMember]
		public AlertPriority AlertPriority { get; set; }
		[DataMember]
		public DateTime DateTime { get; set; }
		/// <summary>
		/// No constructor here assigns this private setter, but the data-contract serializer can
		/// still fill it during deserialization.
		/// </summary>
		[DataMember]
		public byte[] Timestamp { get; private set; }
		#endregion
	}
}
