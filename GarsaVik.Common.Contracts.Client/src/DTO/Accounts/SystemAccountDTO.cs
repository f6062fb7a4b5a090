using GarsaVik.Common.Global; using GarsaVik.Common.Global.ClassExtensions;
using System; using System.Collections.Generic; using System.Linq; using System.Runtime.Serialization; using System.Text; using GarsaVik.Common.Contracts.Client.Global; using GarsaVik.Common.Infrastructure.Interfaces.Tick;

namespace GarsaVik.Common.Contracts.Client.DTO.Accounts
{
	#region SystemAccountDTO
	
	/// <summary>
	/// Deposit bounds and evidence for a system account; timestamp and other shared data come from
	/// BaseAccountDTO.
	/// </summary>
	[DataContract]
	public class SystemAccountDTO : BaseAccountDTO
	{
		/// <summary>
		/// Passes the row version through so an update can be checked against the stored row.
		/// </summary>
		public SystemAccountDTO(Byte[] timestamp)
		: base(timestamp)
		{
		}

		/// <summary>
		/// Parameterless form, used when no row version exists yet.
		/// </summary>
		public SystemAccountDTO()
		{
		}

		#region MinimalAmount

		/// <summary>
		/// Nothing here checks that MinimalAmount stays at or below MaximumAmount.
		/// </summary>
		private long __MinimalAmount;
		/// <summary>
		/// minimal monetary amount that can be deposited into account
		/// copy into EntityAccount
		/// </summary>
		[DataMember]
		public long MinimalAmount
		{
			get { return __MinimalAmount; }
			set { __MinimalAmount = value; }
		}
		#endregion

		#region MaximumAmount

		private long __MaximumAmount;
		/// <summary>
		/// maximum monetary amount that can be deposited into account
		/// copy into EntityAccount
		/// </summary>
		[DataMember]
		public long MaximumAmount
		{
			get { return __MaximumAmount; }
			set { __MaximumAmount = value; }
		}
		#endregion

		#region EvidenceID

		private int __EvidenceID;
		/// <summary>
		/// kyc evidence identifier
		/// copy into EntityAccount
		/// </summary>
		[DataMember]
		public int EvidenceID
		{
			get { return __EvidenceID; }
			set { __EvidenceID = value; }
		}
		#endregion
	}
	#endregion
}
