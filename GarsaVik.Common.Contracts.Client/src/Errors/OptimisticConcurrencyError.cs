using System.Data;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Errors
{
	/// <summary>
	/// Optimistic concurrency exception.
	/// </summary>
	[DataContract]
	[KnownType(typeof(UpdateError))]
	public class OptimisticConcurrencyError : UpdateError
	{
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		public OptimisticConcurrencyError()
			: base("Optimistic concurrency exception occured")
		{
		}

		/// <summary>
		/// Handling UpdateException.
		/// </summary>
		/// <param name="e">Data update exception.</param>
		public OptimisticConcurrencyError(UpdateException e)
			: base(e)
		{
		}
	}
}
