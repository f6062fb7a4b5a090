using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Global;
using GarsaVik.Common.Global.ClassExtensions;
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using System;
using System.Data;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	#region EntityChangeDTO

	/// <summary>
	/// Tells the receiver how one entity changed; ID holds for every state, Entity only for Added
	/// or Modified.
	/// </summary>
	[DataContract]
	public class EntityChangeDTO<TDTO>
		where TDTO : class
	{
		#region ID

		private Guid __ID;
		/// <summary>
		/// id of the entity
		/// </summary>
		[DataMember]
		public Guid ID
		{
			get { return __ID; }
			set { __ID = value; }
		}
		#endregion

		#region EntityState

		/// <summary>
		/// Defaults to the first EntityState value when never set, so the sender should always
		/// assign it.
		/// </summary>
		private EntityState __EntityState;
		/// <summary>
		/// Detached status only for deleyed select executed on server
		/// In any other case it will be set to some state
		/// </summary>
		[DataMember]
		public EntityState EntityState
		{
			get { return __EntityState; }
			set { __EntityState = value; }
		}
		#endregion

		#region Entity

		/// <summary>
		/// Nothing here enforces the null rules below; the sender must keep them.
		/// </summary>
		private TDTO __Entity;
		/// <summary>
		/// If EntityState is Added or Modified Entity must not be null and all data needed copy into it
		/// If EntityState is Detached Entity must be null and ID must point to valid id of existing entity
		/// If EntityState is Deleted Entity must be null and ID must point to valid id of existing entity
		/// </summary>
		[DataMember]
		public TDTO Entity
		{
			get { return __Entity; }
			set { __Entity = value; }
		}
		#endregion
	}
	#endregion
}
