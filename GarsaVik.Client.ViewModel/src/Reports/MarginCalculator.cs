using Model;

namespace GarsaVik.Client.ViewModel.Reports
{
    /// <summary>
    /// The margin of a position: its volume at the quote's price divided by the leverage.
    /// </summary>
    public static class MarginCalculator
    {
        public static decimal CalculateMargin(Tick quote, decimal lots, long leverage)
        {
            if (leverage <= 0)
                return 0;
            return (decimal)quote.Price * lots / leverage;
        }
    }
}
