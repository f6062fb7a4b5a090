using System;

namespace Model
{
    /// <summary>
    /// A time interval from its initial to its finish time.
    /// </summary>
    public abstract class DateTimeRange
    {
        protected DateTimeRange(DateTime initial, DateTime finish)
        {
            Initial = initial;
            Finish = finish;
        }

        public DateTime Initial { get; private set; }

        public DateTime Finish { get; private set; }
    }
}
