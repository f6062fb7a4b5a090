/*
 * A serializable data contract for a user account that declares no members of its own, so every
 * data member it carries comes from BaseAccountDTO.
 */
using GarsaVik.Common.Global; using GarsaVik.Common.Global.ClassExtensions;
using System; using System.Collections.Generic; using System.Linq; using System.Runtime.Serialization; using System.Text; using GarsaVik.Common.Contracts.Client.Global; using GarsaVik.Common.Infrastructure.Interfaces.Tick;

namespace GarsaVik.Common.Contracts.Client.DTO.Accounts
{
	#region UserAccountDTO
		
	[DataContract]
	public class UserAccountDTO : BaseAccountDTO
	{
		/// <summary>
		/// Hands the row timestamp straight to the BaseAccountDTO constructor.
		/// </summary>
		public UserAccountDTO(Byte[] timestamp)
		: base(timestamp)
		{
		}

		public UserAccountDTO()
		{
		}
	}
	#endregion
}
