/*
 * Serializable settings holder with one flag, stored in the private data member _stopsInPips and
 * read and written through the FreeComponent property.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Client.Contracts.Settings
{
	/// <summary>
	/// Should contain order management form settings
	/// </summary>
	[DataContract]
    public class WindowOrderManagementSettings : global::Client.Contracts.IWindowOrderManagementSettings
	{
		[DataMember]
		private bool _stopsInPips;

		public WindowOrderManagementSettings()
		{
		}

		public bool FreeComponent
		{
			get { return _stopsInPips; }
			set { _stopsInPips = value; }
		}
	}
}
