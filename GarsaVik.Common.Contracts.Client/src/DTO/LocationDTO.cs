using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Global;
using GarsaVik.Common.Global.ClassExtensions;
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	#region LocationDTO
	
	/// <summary>
	/// transfers data needed to create and update location
	/// </summary>
	[DataContract]
	public class LocationDTO : IDbEntity, IEditable
	{
		/// <summary>
		/// No row version is set, as for a location that is not yet stored.
		/// </summary>
		public LocationDTO()
		{ }

		/// <summary>
		/// Timestamp can only be set here, so an edit must be built with the row version it was
		/// read with.
		/// </summary>
		public LocationDTO(Byte[] timestamp)
		{
			Timestamp = timestamp;
		}

		#region ID

		private Guid __ID;
		/// <summary>
		/// ID of location
		/// </summary>
		[DataMember]
		public Guid ID
		{
			get { return __ID; }
			set { __ID = value; }
		}

		#endregion

		#region Timestamp

		/// <summary>
		/// Holds the row version as raw bytes; it is compared, never read as a number.
		/// </summary>
		private Byte[] __Timestamp;
		/// <summary>
		/// timestamp that identifies the location row version
		/// </summary>
		[DataMember]
		public Byte[] Timestamp
		{
			get { return __Timestamp; }
			// Private setter keeps clients from changing the row version after construction;
			// DataMember still fills it during deserialization.
			private set { __Timestamp = value; }
		}

		#endregion

		#region ParentID

		/// <summary>
		/// Nothing here marks a root location; any meaning of Guid.Empty is left to the receiver.
		/// </summary>
		private Guid __ParentID;
		/// <summary>
		/// ParentID of location
		/// </summary>
		[DataMember]
		public Guid ParentID
		{
			get { return __ParentID; }
			set { __ParentID = value; }
		}


		#endregion

		#region DefaultLocalization

		private LocationLocalizationDTO __DefaultLocalization;
		/// <summary>
		/// Default localization
		/// </summary>
		[DataMember]
		public LocationLocalizationDTO DefaultLocalization
		{
			get { return __DefaultLocalization; }
			set { __DefaultLocalization = value; }
		}

		#endregion
	}
	#endregion
}
