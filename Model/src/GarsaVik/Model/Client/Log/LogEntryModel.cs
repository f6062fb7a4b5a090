using System;

namespace GarsaVik.Model.Client.Log
{
    /// <summary>
    /// An entry of the system log: what happened, its group, its text and when.
    /// </summary>
    public sealed class LogEntryModel
    {
        public LogEntryModel(LogEvent code, LogGroup group, string message, DateTime time)
        {
            Code = code;
            Group = group;
            Message = message;
            Time = time;
        }

        public LogEvent Code { get; }

        public LogGroup Group { get; }

        public string Message { get; }

        public DateTime Time { get; }
    }
}
