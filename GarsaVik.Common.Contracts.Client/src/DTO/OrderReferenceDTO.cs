using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Global;
using GarsaVik.Common.Global.ClassExtensions;
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	#region OrderReferenceDTO

	/// <summary>
	/// Points at an order within an account and, when set, its position.
	/// </summary>
	[DataContract]

	public class OrderReferenceDTO
	{
		#region AccountID

		private Guid __AccountID;
		/// <summary>
		/// ID of the account
		/// </summary>
		[DataMember]
		public Guid AccountID
		{
			get { return __AccountID; }
			set { __AccountID = value; }
		}


		#endregion

		#region PositionID

		/// <summary>
		/// Guid.Empty means the order opens a new position, so a real position must never have an
		/// empty ID.
		/// </summary>
		private Guid __PositionID;
		/// <summary>
		/// ID of existing position or Guid.Empty if it is new position
		/// </summary>
		[DataMember]
		public Guid PositionID
		{
			get { return __PositionID; }
			set { __PositionID = value; }
		}


		#endregion

		#region ID

		/// <summary>
		/// Carries only order IDs for now, although requests may be referenced later.
		/// </summary>
		private Guid __ID;
		/// <summary>
		/// ID of order or request, currently only through order
		/// </summary>
		[DataMember]
		public Guid ID
		{
			get { return __ID; }
			set { __ID = value; }
		}


		#endregion
	}
	#endregion
}
