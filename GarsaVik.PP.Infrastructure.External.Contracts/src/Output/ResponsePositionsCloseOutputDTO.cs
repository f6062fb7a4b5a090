namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    using System.Runtime.Serialization;

    /// <summary>
    /// One response to a paged request for closed positions. IsLastPack marks the final pack of
    /// that request. The timestamps are nullable and come back so that the next periodic request
    /// can continue from them. Positions may arrive as objects or as serialized bytes in
    /// PositionsPack.
    /// </summary>
    [DataContract]
    public class ResponsePositionsCloseOutputDTO
    {
        /// <summary>
        /// Закрытые позиции
        /// </summary>
        [DataMember(Name = "position", Order = 1)]
        public PositionOutputDTO[] Positions { get; set; }

        /// <summary>
        /// Баланс счета в начале переодического запроса
        /// </summary>
        [DataMember(Name = "startingBalanceValue", Order = 2)]
        public decimal StartingBalanceValue { get; set; }

        /// <summary>
        /// Лог операций на балансе
        /// </summary>
        [DataMember(Name = "moneyTransferLog", Order = 3)]
        public MoneyTransferLogOutputDTO[] MoneyTransferLog { get; set; }

        /// <summary>
        /// Таймштамп позиций
        /// </summary>
        [DataMember(Name = "timestampPos", Order = 4)]
        public long? TimeStampPositions { get; set; }

        /// <summary>
        /// Таймштамп лога
        /// </summary>
        [DataMember(Name = "timestampMTL", Order = 5)]
        public long? TimeStampMoneyTransferLogs { get; set; }

        /// <summary>
        /// Пакет сериализованных позиций
        /// </summary>
        [DataMember(Name = "positionsPack", Order = 6)]
        public byte[] PositionsPack { get; set; }

        /// <summary>
        /// Последний пакет с этим запросом
        /// </summary>
        [DataMember(Name = "isLastPack", Order = 7)]
        public bool IsLastPack { get; set; }
    }
}
