namespace Model {
    using System;
    using GarsaVik.Model.MarketData;

    public abstract class TradeConditions : AggregateRoot {

        /// <summary>
        /// The swap values set here are the ones that CalculateSwap reads for buy and sell
        /// positions.
        /// </summary>
        protected TradeConditions(Guid id, decimal comission, decimal longPositionSwap, decimal shortPositionSwap, decimal maxAggregatedLot, int maxPendingOrders, int maxOpenPositions, IEventManager settings) : 
                base(id, settings) {
			// The setters are protected, so derived types can still change these values after
			// construction.
			this.Comission = comission;
			this.LongPositionSwap = longPositionSwap;
			this.ShortPositionSwap = shortPositionSwap;
			this.MaxAggregatedLot = maxAggregatedLot;
			this.MaxPendingOrders = maxPendingOrders;
			this.MaxOpenPositions = maxOpenPositions;
        }

        /// <summary>
        /// 購入手数料
        /// </summary>
        public decimal Comission { get; protected set; }

        /// <summary>
        /// 買スワップポイント
        /// </summary>
        public decimal LongPositionSwap { get; protected set; }

        /// <summary>
        /// 売スワップポイント
        /// </summary>
        public decimal ShortPositionSwap { get; protected set; }

        /// <summary>
        /// 最大合計ロット数
        /// </summary>
        public decimal MaxAggregatedLot { get; protected set; }

        /// <summary>
        /// 最大注文数
        /// </summary>
        public int MaxPendingOrders { get; protected set; }

        /// <summary>
        /// 最大建玉数
        /// </summary>
        public int MaxOpenPositions { get; protected set; }

        /// <summary>
        /// 対象銘柄
        /// </summary>
        public abstract Instrument Instrument { get; }
    }
}
