using System.Data;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Errors
{
	/// <summary>
	/// Data update error.
	/// </summary>
	[DataContract]
	public class UpdateError
	{
		public UpdateError(string message)
		{
			Message = message;
		}

		/// <summary>
		/// Handling UpdateException.
		/// </summary>
		/// <param name="e">Data update exception.</param>
		public UpdateError(UpdateException e)
			: this(e.Message)
		{
		}

		[DataMember]
		public string Message { get; private set; }
	}
}
