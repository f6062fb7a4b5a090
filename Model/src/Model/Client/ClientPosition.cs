using System;
using System.Collections.Generic;
using System.Linq;

namespace Model.Client
{
    /// <summary>
    /// A position of the trade account with its orders.
    /// </summary>
    public partial class ClientPosition : DomainEntity
    {
        public ClientPosition(Guid id, int number, Guid accountId, Guid instrumentId, int? magicNumber, decimal overNight, decimal margin,
            IEnumerable<PositionOrder> orders, decimal comission, double? minStopLoss)
            : base(id)
        {
            Number = number;
            AccountId = accountId;
            UnregisterPartition = instrumentId;
            MagicNumber = magicNumber;
            OverNight = overNight;
            Margin = margin;
            Orders = orders.ToArray();
            Comission = comission;
            MinStopLoss = minStopLoss;
        }

        public int Number { get; }

        public Guid AccountId { get; }

        /// <summary>
        /// The instrument.
        /// </summary>
        public Guid UnregisterPartition { get; }

        public int? MagicNumber { get; }

        /// <summary>
        /// The swap.
        /// </summary>
        public decimal OverNight { get; }

        public decimal Margin { get; set; }

        public PositionOrder[] Orders { get; }

        public decimal Comission { get; }

        public double? MinStopLoss { get; }
    }
}
