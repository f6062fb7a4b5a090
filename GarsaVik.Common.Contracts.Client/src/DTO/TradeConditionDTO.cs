using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Global.Trade;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	/// <summary>
	/// Trade condition Data Transfer Object.
	/// </summary>
	[DataContract]
	public class TradeConditionDTO : ITradeCondition, IDbEntity, IEditable
	{
		[DataMember]
		public Guid ID { get; set; }

		[DataMember]
		public byte[] Timestamp { get; private set; }

		[DataMember]
		public Guid InstrumentID { get; set; }

		[DataMember]
		public decimal Comission { get; set; }

		[DataMember]
		public int Spread { get; set; }

		[DataMember]
		public decimal MinLot { get; set; }

		[DataMember]
		public decimal MaxLot { get; set; }

		[DataMember]
		public decimal LotStep { get; set; }

		[DataMember]
		public decimal LongPositionSwap { get; set; }

		[DataMember]
		public decimal ShortPositionSwap { get; set; }

		[DataMember]
		public int MaxOrders { get; set; }
	}
}
