/*
 * Stop-loss and take-profit levels in one of two forms: pips as whole numbers, or prices as
 * doubles. The base constructor is internal, so only the two subclasses here can be created
 * outside this assembly, and only through the InPips and InPrice factories.
 */
using System;

namespace GarsaVik.Model.Programming.TradeSystems
{
    [Serializable]
    public abstract class Stops
    {
        internal Stops() { }

        /// <summary>
        /// Either level may be left null, which leaves it unset.
        /// </summary>
        public static Stops InPips(int? stopLoss = null, int? takeProfit = null) =>
            new StopsInPips(stopLoss, takeProfit);

        public static Stops InPrice(double? stopLoss = null, double? takeProfit = null) =>
            new StopsInPrice(stopLoss, takeProfit);

    }

    [Serializable]
    public sealed class StopsInPips : Stops
    {
        internal StopsInPips(int? stopLoss = null, int? takeProfit = null)
        {
            StopLoss = stopLoss;
            TakeProfit = takeProfit;
        }

        public int? StopLoss { get; private set; }
        public int? TakeProfit { get; private set; }
    }

    [Serializable]
    public sealed class StopsInPrice : Stops
    {
        internal StopsInPrice(double? stopLoss = null, double? takeProfit = null)
        {
            StopLoss = stopLoss;
            TakeProfit = takeProfit;
        }

        public double? StopLoss { get; private set; }
        public double? TakeProfit { get; private set; }
    }
}
