/*
 * A serializable data contract for a single price tick: an identifier, the price type, the time,
 * the price, the volume and a sequence number. The properties only read and write their backing
 * fields, with no validation or logic of their own.
 */
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Global;
using GarsaVik.Common.Global.ClassExtensions;
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	#region TickDTO
	
	[DataContract]
	public class TickDTO
	{
		#region ID

		private Guid __ID;

		[DataMember]
		public Guid ID
		{
			get { return __ID; }
			set { __ID = value; }
		}
		#endregion

		#region PriceType

		private PriceType __PriceType;

		[DataMember]
		public PriceType PriceType
		{
			get { return __PriceType; }
			set { __PriceType = value; }
		}
		#endregion

		#region Time

		private DateTime __Time;

		[DataMember]
		public DateTime Time
		{
			get { return __Time; }
			set { __Time = value; }
		}
		#endregion

		#region Price

		/// <summary>
		/// Price and Volume use Double, unlike the Decimal amounts in OrderTotalDTO, so they are
		/// subject to binary floating-point rounding.
		/// </summary>
		private Double __Price;

		[DataMember]
		public Double Price
		{
			get { return __Price; }
			set { __Price = value; }
		}
		#endregion

		#region Volume

		private Double __Volume;

		[DataMember]
		public Double Volume
		{
			get { return __Volume; }
			set { __Volume = value; }
		}
		#endregion

		#region Sequence

		/// <summary>
		/// Nothing in this class checks that the sequence is ordered or unique.
		/// </summary>
		private Int64 __Sequence;

		[DataMember]
		public Int64 Sequence
		{
			get { return __Sequence; }
			set { __Sequence = value; }
		}
		#endregion
	}
	#endregion
}
