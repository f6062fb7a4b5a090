namespace GarsaVik.Model.MarketData
{
    /// <summary>
    /// One value per price side, set side by side through the indexer.
    /// </summary>
    public sealed class PriceValues : IPriceValues<decimal>
    {
        public decimal Ask { get; private set; }

        public decimal Bid { get; private set; }

        /// <summary>
        /// Any value other than Ask stands for Bid.
        /// </summary>
        public decimal this[PriceType priceType]
        {
            get { return priceType == PriceType.Ask ? Ask : Bid; }
            set
            {
                if (priceType == PriceType.Ask)
                    Ask = value;
                else
                    Bid = value;
            }
        }
    }
}
