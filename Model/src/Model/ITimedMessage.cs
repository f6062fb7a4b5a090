/*
 * Message that carries the DateTime it refers to; IEventAggregator requires it of every message
 * type.
 */
using System;

namespace Model
{
    public interface ITimedMessage
    {
        DateTime Time { get; }
    }
}
