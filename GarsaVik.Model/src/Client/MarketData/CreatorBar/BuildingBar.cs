/*
 * A mutable bar filled in while a period is in progress, either tick by tick or by merging another
 * bar with the same time. A price of exactly zero marks a field as not yet set: the first value
 * received fills it, and later values widen High and Low.
 */
using System;
using Model;
using ProtoBuf;

namespace GarsaVik.Model.Client.MarketData.CreatorBar
{
    [Serializable, ProtoContract]
    public sealed class BuildingBar : Bar
    {
        /// <summary>
        /// Zero marks an unset price, so a real price of exactly zero would be taken as unset.
        /// </summary>
        private const double NullPrice = 0d;

        private BuildingBar()
        {
        }

        public BuildingBar(DateTime time, double open, double close, double high, double low, int tickCount)
            : base(time, open, close, high, low, tickCount)
        {
           
        }

        /// <summary>
        /// Creates an empty bar for the period starting at time, with every price unset and
        /// TickCount 0.
        /// </summary>
        public BuildingBar(DateTime time)
            : base(time, NullPrice, NullPrice, NullPrice, NullPrice, 0)
        {
        }

        public bool UpdateFrom(Tick quote)
        {
            // A tick earlier than the bar's start time is rejected with false. Ticks at or after
            // it, even beyond the period's end, are accepted.
            if (quote.Time < Time)
                return false;

            if (Math.Abs(High - NullPrice) < Double.Epsilon)
            {
                High = quote.Price;
            }
            else if (quote.Price > High)
            {
                High = quote.Price;
            }

            if (Math.Abs(Low - NullPrice) < Double.Epsilon)
            {
                Low = quote.Price;
            }
            else if (quote.Price < Low)
            {
                Low = quote.Price;
            }

            // Open is taken from the first tick only, while Close follows every tick. For example,
            // ticks 1.10, 1.12, 1.09 give O 1.10, H 1.12, L 1.09, C 1.09 and TickCount 3.
            if (Math.Abs(Open - NullPrice) < Double.Epsilon)
            {
                Open = quote.Price;
            }
            Close = quote.Price;
            TickCount += 1;
            return true;
        }

        public bool UpdateFrom(Bar bar)
        {

            // Only a bar with the same start time can be merged.
            if (bar.Time != Time)
                return false;

            if (Math.Abs(High - NullPrice) < Double.Epsilon)
            {
                High = bar.High;
            }
            else if (bar.High > High)
            {
                High = bar.High;
            }

            if (Math.Abs(Low - NullPrice) < Double.Epsilon)
            {
                Low = bar.Low;
            }
            else if (bar.Low < Low)
            {
                Low = bar.Low;
            }

            // The other bar's Open always replaces this one, while this bar's Close is kept once
            // set, so the merge reads as if the other bar came first. Tick counts add up.
            Open = bar.Open;

            if (Math.Abs(Close - NullPrice) < Double.Epsilon)
            {
                Close = bar.Close;
            }

            TickCount += bar.TickCount;
            return true;
        }
    }
}
