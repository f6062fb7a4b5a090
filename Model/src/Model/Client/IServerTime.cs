using System;

namespace Model.Client
{
    /// <summary>
    /// The server time: the time of the last tick and the start of a new trading day.
    /// </summary>
    public interface IServerTime
    {
        DateTime LastTickTime { get; }

        event EventHandler NewDay;
    }
}
