/*
 * Looks up an instrument's bar at a given time, or the bar before it.
 */
using System;

namespace Model
{
    public interface IBarSource
    {
        IBar GetBar(Guid instrumentId, DateTime time);

        IBar GetPreviousBar(Guid instrumentId, DateTime time);
    }
}
