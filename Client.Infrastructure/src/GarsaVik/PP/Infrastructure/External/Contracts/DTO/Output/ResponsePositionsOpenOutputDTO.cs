/*
 * Data contract that returns an array of open positions together with account information. The
 * array is serialized under the singular name "position", and the account info follows at order 2.
 */
using System.Runtime.Serialization;

using GarsaVik.DTO;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{

	[DataContract]
	public class ResponsePositionsOpenOutputDTO
	{
		public ResponsePositionsOpenOutputDTO()
		{
		}

		/// <summary>
		/// Масив открытых позиций
		/// </summary>
		[DataMember(Name = "position", Order = 1)]
		public PositionOutputDTO[] Position { get; set; } 
		
		/// <summary>
		/// Информация по счету
		/// </summary>
		[DataMember(Name = "accountInfo", Order = 2)]
		public AccountInfoOutputDTO AccountInfo { get; set; } 

	}

}
