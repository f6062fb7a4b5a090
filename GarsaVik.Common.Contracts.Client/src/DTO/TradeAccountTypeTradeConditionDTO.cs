/*
 * Serializable link record that pairs one trade account type with one trade condition by their
 * Guids, under its own ID. It has only the implicit parameterless constructor and Timestamp has a
 * private setter, so Timestamp stays null unless the data contract serializer fills it. ToString
 * supplies the text the debugger displays.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	/// <summary>
	/// Client TradeAccountTypeTradeCondition.
	/// </summary>
	[DataContract]
	[DebuggerDisplay("{ToString()}")]
	public class TradeAccountTypeTradeConditionDTO : IDbEntity, IEditable
	{
		private Guid id;
		private Guid tradeAccountTypeID;
		private Guid tradeConditionID;
		private byte[] timestamp;

		[DataMember]
		public Guid ID
		{
			get { return id; }
			set { id = value; }
		}

		[DataMember]
		public Guid TradeAccountTypeID
		{
			get { return tradeAccountTypeID; }
			set { tradeAccountTypeID = value; }
		}

		[DataMember]
		public Guid TradeConditionID
		{
			get { return tradeConditionID; }
			set { tradeConditionID = value; }
		}

		[DataMember]
		public byte[] Timestamp
		{
			get { return timestamp; }
			private set { timestamp = value; }
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Timestamp is written as the array's type name rather than its bytes, or as empty
			// text when it is null.
			return string.Format("ID: {0}, TradeAccountTypeID: {1}, TradeConditionID: {2}, Timestamp: {3}", ID, TradeAccountTypeID, TradeConditionID, Timestamp);
		}
	}
}
