using System;

namespace Client.Chart
{
    /// <summary>
    /// One record of the tick history: the last known bid and ask and the time of the quote that
    /// produced it.
    /// </summary>
    internal sealed class TickRecord
    {
        internal TickRecord(double bid, double ask, DateTime time)
        {
            Bid = bid;
            Ask = ask;
            Time = time;
        }

        public double Bid { get; private set; }

        public double Ask { get; private set; }

        public DateTime Time { get; private set; }
    }
}
