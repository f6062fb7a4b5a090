/*
 * Carries the money figures of an order as a serializable data contract. Commission, margin, total
 * and swap are plain Decimal values that always hold a number, while profit and loss are nullable
 * and can be left without one. The class has no logic: each property only reads and writes its
 * backing field.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	#region OrderTotalDTO
	[DataContract]
	
	public class OrderTotalDTO
	{
		#region Commission

		private Decimal __Commission;

		[DataMember]
		public Decimal Commission
		{
			get { return __Commission; }
			set { __Commission = value; }
		}
		#endregion

		#region Margin

		private Decimal __Margin;

		[DataMember]
		public Decimal Margin
		{
			get { return __Margin; }
			set { __Margin = value; }
		}

		#endregion

		#region Total

		private Decimal __Total;

		[DataMember]
		public Decimal Total
		{
			get { return __Total; }
			set { __Total = value; }
		}

		#endregion

		#region __Profit

		/// <summary>
		/// Being nullable, an unset profit stays null rather than defaulting to zero, so the two
		/// cases can be told apart.
		/// </summary>
		private Nullable<Decimal> __Profit;

		[DataMember]
		public Nullable<Decimal> Profit
		{
			get { return __Profit; }
			set { __Profit = value; }
		}
		#endregion

		#region Loss

		private Nullable<Decimal> __Loss;

		[DataMember]
		public Nullable<Decimal> Loss
		{
			get { return __Loss; }
			set { __Loss = value; }
		}
		#endregion

		#region Swap

		private Decimal __Swap;

		[DataMember]
		public Decimal Swap
		{
			get { return __Swap; }
			set { __Swap = value; }
		}
		#endregion
	}
	#endregion
}
