using System;
using System.Diagnostics;
using System.Runtime.Serialization;

using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	/// <summary>
	/// Client TradeAccountType.
	/// </summary>
	[DataContract(IsReference = true)]
	[DebuggerDisplay("{ID}")]
	public class TradeAccountTypeDTO : IDbEntity, IEditable
	{
		/// <summary>
		/// Row version sent back unchanged with updates; it stays null when built with the
		/// parameterless constructor.
		/// </summary>
		private byte[] timestamp;

		private Guid id;
		private int minLeverage;
		private int maxLeverage;
		private bool isReal;
		private int minMarginLevel;
		private Guid currencyID;

		/// <summary>
		/// Initializes a new instance of the <see cref="TradeAccountTypeDTO" /> class.
		/// Entity constructor with timestamp.
		/// </summary>
		/// <param name="timestamp">Current timestamp of entity.</param>
		public TradeAccountTypeDTO(byte[] timestamp)
		{
			// The timestamp setter is private, so this constructor and deserialization are the
			// only ways to set the concurrency value.
			Timestamp = timestamp;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TradeAccountTypeDTO" /> class.
		/// Constructs entity with no arguments.
		/// </summary>
		public TradeAccountTypeDTO()
		{
		}

		/// <summary>
		/// Gets concurrency check value.
		/// </summary>
		[DataMember]
		public byte[] Timestamp
		{
			get { return timestamp; }
			private set { timestamp = value; }
		}

		/// <summary>
		/// Guid.Empty until assigned, since the parameterless constructor leaves every field at its
		/// default.
		/// </summary>
		[DataMember]
		public Guid ID
		{
			get { return id; }
			set { id = value; }
		}

		[DataMember]
		public int MinLeverage
		{
			get { return minLeverage; }
			set { minLeverage = value; }
		}

		[DataMember]
		public int MaxLeverage
		{
			get { return maxLeverage; }
			set { maxLeverage = value; }
		}

		[DataMember]
		public bool IsReal
		{
			get { return isReal; }
			set { isReal = value; }
		}

		[DataMember]
		public int MinMarginLevel
		{
			get { return minMarginLevel; }
			set { minMarginLevel = value; }
		}

		[DataMember]
		public Guid CurrencyID
		{
			get { return currencyID; }
			set { currencyID = value; }
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Timestamp is a byte array, so it prints as the type name rather than its bytes.
			// MinMarginLevel and CurrencyID are not included.
			return string.Format(
				"Timestamp: {0}, ID: {1}, TradeConditionID: , MinLeverage: {2}, MaxLeverage: {3}, IsReal: {4}",
				Timestamp,
				ID,
				MinLeverage,
				MaxLeverage,
				IsReal);
		}
	}
}
