using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
	/// <summary>
	/// A closed-positions response can arrive in several packs, and the client keeps reading until
	/// IsLastPack is true.
	/// </summary>
	[DataContract]
	public class ResponsePositionsCloseOutputDTO
	{
		public ResponsePositionsCloseOutputDTO()
		{
		}

		/// <summary>
		/// Только закрытые позиции
		/// </summary>
		[DataMember(Name="position", Order = 1)]
		public PositionOutputDTO[] Positions { get; set; }


		/// <summary>
		/// Входящий баланс
		/// </summary>
		[DataMember(Name = "startingBalanceValue", Order = 2)]
		public decimal StartingBalanceValue { get; set; }

		/// <summary>
		/// Лог операций внесения и снятия средств
		/// </summary>
		[DataMember(Name = "moneyTransferLog", Order = 3)]
		public MoneyTransferLogOutputDTO[] MoneyTransferLog { get; set; }

		/// <summary>
		/// This timestamp covers positions, and the next one covers money-transfer logs. The two
		/// advance independently, and either may be null.
		/// </summary>
		[DataMember(Name = "timestampPos", Order = 4)]
		public long? TimeStampPositions { get; set; }

		[DataMember(Name = "timestampMTL", Order = 5)]
		public long? TimeStampMoneyTransferLogs { get; set; }

		/// <summary>
		/// Пакет
		/// </summary>
		[DataMember(Name = "positionsPack", Order = 6)]
		public byte[] PositionsPack { get; set; }

		/// <summary>
		/// Последний пакет
		/// </summary>
		[DataMember(Name = "isLastPack", Order = 7)]
		public bool IsLastPack { get; set; } 
	}
}
