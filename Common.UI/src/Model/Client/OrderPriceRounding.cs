using System;

namespace Model.Client
{
    /// <summary>
    /// A price as the order dialogs take it: positive and on the instrument's price step, rounded to
    /// its price scale; otherwise no price.
    /// </summary>
    public static class OrderPriceRounding
    {
        public static double? FreeComponent(double value, double pricePower, int priceScale)
        {
            if (value <= 0)
                return null;
            var points = value * pricePower;
            return Math.Abs(points - Math.Round(points)) < 1e-6 ? Math.Round(value, priceScale) : (double?)null;
        }
    }
}
