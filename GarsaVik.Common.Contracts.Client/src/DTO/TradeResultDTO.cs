/*
 * Extends the money-transfer log record with the ID of the order whose transaction moves the funds
 * and a Kind value; the KnownType attribute lets the serializer also resolve the base log type.
 */
namespace GarsaVik.Common.Contracts.Client.DTO
{
    using System;
    using System.Runtime.Serialization;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Contracts.Client.Global.MoneyTransfer;

    [DataContract]
    [KnownType(typeof(MoneyTransferLogDTO))]
    public class TradeResultDTO : MoneyTransferLogDTO
    {
        /// <summary>
        /// Транзакция какого ордера приводит к перемещению средств.
        /// </summary>
        [DataMember]
        public Guid OrderID { get; set; }

        [DataMember]
        public Kind Kind { get; set; }
    }
}
