/*
 * Price bar with open, close, low and high values. Only Time and Volume have setters.
 */
using System;

namespace Model
{
    public interface IBar
    {
        double Open { get; }

        double Close { get; }

        DateTime Time { get; set; }

        double Low { get; }

        double High { get; }

        int Volume { get; set; }
    }
}
