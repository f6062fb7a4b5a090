/*
 * Data contract that pairs a previously opened position with an integer error value, serialized as
 * "position" and then "error".
 */
using System.Runtime.Serialization;

using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
	[DataContract]
	public class ClosePositionsOutputDTO
	{
		public ClosePositionsOutputDTO()
		{
		}

		/// <summary>
		/// Раннее открытая позиция
		/// </summary>
		[DataMember(Name = "position", Order = 1)]
		public PositionOutputDTO Position { get; set; }

		/// <summary>
		/// The value is passed through as a plain integer.
		/// </summary>
		[DataMember(Name = "error", Order = 2)]
		public int Error { get; set; } 
	}
}
