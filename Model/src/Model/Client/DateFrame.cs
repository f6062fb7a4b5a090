using System;

namespace Model.Client
{
    /// <summary>
    /// A run of bars: the time of the first and how many follow.
    /// </summary>
    public sealed class DateFrame
    {
        public DateFrame(DateTime start, int frames)
        {
            Start = start;
            Frames = frames;
        }

        public DateTime Start { get; }

        public int Frames { get; }
    }
}
