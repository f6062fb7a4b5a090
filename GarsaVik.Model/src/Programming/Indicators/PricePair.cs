/*
 * Chooses a pair of prices, Low/High or Close/Close, numbered 0 and 1.
 */
using System.ComponentModel;

namespace GarsaVik.Model.Programming.Indicators
{
    public enum PricePair
    {
        [Description("Low/High")]
        LowHigh,
        [Description("Close/Close")]
        CloseClose
    }
}
