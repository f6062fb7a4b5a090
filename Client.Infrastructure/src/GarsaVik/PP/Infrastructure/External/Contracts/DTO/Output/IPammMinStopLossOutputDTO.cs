using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
	/// <summary>
	/// Контракт описывает минииальный Stop loss, допустимый для открытия ордеров в торгуемом инструменте.
	/// </summary>
	[DataContract]
	public class IPammMinStopLossOutputDTO
	{
		/// <summary>
		/// This is the only constructor. DataContractSerializer does not need a parameterless one,
		/// but other serializers that construct objects would fail on this type.
		/// </summary>
		public IPammMinStopLossOutputDTO(Guid instrId, int? minStopLoss)
		{
			InstrumentId = instrId;
			MinStopLoss = minStopLoss;
		}

		/// <summary>
		/// Id инструмента
		/// </summary>
		[DataMember(Name = "instrumentId", Order = 1)]
		public Guid InstrumentId { get; set; }  

		/// <summary>
		///  Минииальный Stop loss, выраженный в точкках, и допустимый для открытия ордеров в торгуемом инструменте.
		/// </summary>
		[DataMember(Name = "min-sl", Order = 2)]
		public int? MinStopLoss { get; set; }  
	}
}
