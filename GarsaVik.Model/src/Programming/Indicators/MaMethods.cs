/*
 * Lists moving-average methods, with implicit values 0 to 3 and display names from Description.
 */
using System.ComponentModel;

namespace GarsaVik.Model.Programming.Indicators
{
    public enum MaMethods
    {
        [Description("Simple")]
        Sma ,
        [Description("Exponential")]
        Ema,
        [Description("Smoothed")]
        Smma,
        [Description("Linear Weighted")]
        Lwma,
    }
}
