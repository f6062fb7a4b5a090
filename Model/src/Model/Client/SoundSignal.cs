using System;
using GarsaVik.Model.Client.Signals;

namespace Model.Client
{
    /// <summary>
    /// A price alert played as a sound, repeated at an interval.
    /// </summary>
    public sealed class SoundSignal : Signal
    {
        public SoundSignal(Guid id, Guid accountId, Guid instrumentId, SignalCondition condition, decimal price, DateTime serverTime,
            SoundType sound, int maxRepeats, int interval)
            : base(id, accountId, instrumentId, condition, price, serverTime)
        {
            Sound = sound;
            MaxRepeats = maxRepeats;
            Interval = interval;
        }

        public SoundType Sound { get; }

        public int MaxRepeats { get; }

        public int Interval { get; }
    }
}
