using Model;

namespace GarsaVik.Client.ViewModel.Reports.BalanceChart
{
    /// <summary>
    /// How the balance line moves with each closed position: by its result.
    /// </summary>
    public static class ProfitCalculator
    {
        public static decimal AddProfit(decimal balance, BitmapConverterFunctionType position)
        {
            return balance + position.Profit;
        }
    }
}
