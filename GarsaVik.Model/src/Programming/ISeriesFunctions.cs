using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// Функции работы с временными рядами.
    /// </summary>
    public interface ISeriesFunctions
    {
        int Highest(int index, int period, PriceMode appliedPrice);

        int Lowest(int index, int period, PriceMode appliedPrice);

        double Ma(int index, int period, PriceMode appliedPrice, MaMethods method);

        double Ma(ISeries<double> series, int index, int period, MaMethods method);

        double Sma(int index, int period, PriceMode appliedPrice);

        double Sma(ISeries<double> series, int index, int period);

        double Ema(int index, int period, PriceMode appliedPrice);

        double Ema(ISeries<double> series, int index, int period);
    }
}
