/*
 * Serializable data contract holding one currency's description text for one culture, with its own
 * ID and links by CurrencyID and CultureID. Timestamp can be set only through the constructor that
 * takes it or by the data contract serializer, which can use a private setter. ToString supplies
 * the text the debugger displays.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	/// <summary>
	/// Client CurrencyLocalizable.
	/// </summary>
	[DataContract]
	[DebuggerDisplay("{ToString()}")]
	public class CurrencyLocalizableDTO : IDbEntity, IEditable
	{
		private Guid id;
		private Guid currencyID;
		private int cultureID;
		private byte[] timestamp;
		private string descr;

		public CurrencyLocalizableDTO()
		{
		}

		/// <summary>
		/// Because the Timestamp setter is private, this constructor is the only way for code to
		/// supply it; the parameterless constructor leaves it null.
		/// </summary>
		public CurrencyLocalizableDTO(byte[] timestamp)
		{
			Timestamp = timestamp;
		}
		[DataMember]
		public Guid ID
		{
			get { return id; }
			set { id = value; }
		}

		[DataMember]
		public Guid CurrencyID
		{
			get { return currencyID; }
			set { currencyID = value; }
		}

		[DataMember]
		public int CultureID
		{
			get { return cultureID; }
			set { cultureID = value; }
		}

		[DataMember]
		public byte[] Timestamp
		{
			get { return timestamp; }
			private set { timestamp = value; }
		}

		[DataMember]
		public string Descr
		{
			get { return descr; }
			set { descr = value; }
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{

			// string.Format writes Timestamp as the array's type name rather than its bytes, and a
			// null Descr or Timestamp as empty text.
			return string.Format("ID: {0}, CurrencyID: {1}, CultureID: {2}, Timestamp: {3}, Descr: {4}", ID, CurrencyID, CultureID, Timestamp, Descr);
		}
	}
}
