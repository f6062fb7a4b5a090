using System.Runtime.Serialization;

using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
	/// <summary>
	/// Ответ на масс операцию для позиций
	/// </summary>
	[DataContract]
	public class PositionOutputInfoDTO
	{
		/// <summary>
		/// This is one result of a bulk position operation.
		/// </summary>
		public PositionOutputInfoDTO()
		{
		}

		/// <summary>
		/// Позиция
		/// </summary>
		[DataMember(Name = "position", Order = 1)]
		public PositionOutputDTO Position { get; set; }

		/// <summary>
		/// успешно обработанно в АПИ
		/// </summary>
		[DataMember(Name = "isContainsAny", Order = 2)]
		public bool IsContainsAny { get; set; } 
	}
}
