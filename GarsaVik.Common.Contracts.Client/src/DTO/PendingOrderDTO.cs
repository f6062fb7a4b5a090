/*
 * Extends OrderDTO with pending-order data: a link to the previous order, an expiry time, a
 * direction, a close date and an optional close reason.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;


namespace GarsaVik.Common.Contracts.Client.DTO
{
    /// <summary>
    /// IsReference keeps object identity, so an instance referenced twice in a graph is serialized
    /// once.
    /// </summary>
    [DataContract( IsReference = true )]
    [KnownType(typeof(OrderDTO))]
    public class PendingOrderDTO : OrderDTO
    {
        [DataMember]
        public Guid PreviousOrderID { get; set; }

        [DataMember]
        public DateTime ExpiresAt { get; set; }

        [DataMember]
        public Direction Direction { get; set; }


        [DataMember]
        public DateTime CloseDate { get; set; }

        [DataMember]
        public OrderCloseReason? CloseReason { get; set; }
    }
}
