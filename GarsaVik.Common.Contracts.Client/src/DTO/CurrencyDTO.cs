using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	/// <summary>
	/// Currency Data Transfer Object; the management service checks its Timestamp on update.
	/// </summary>
	[DataContract]
	public class CurrencyDTO : IDbEntity, IEditable
	{
		[DataMember]
		public Guid ID { get; set; }

		[DataMember]
		public byte[] Timestamp { get; private set; }
	}
}
