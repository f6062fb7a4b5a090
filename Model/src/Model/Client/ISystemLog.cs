using System.Collections.Generic;
using GarsaVik.Model.Client.Log;

namespace Model.Client
{
    /// <summary>
    /// The system log that the trade account writes its events to.
    /// </summary>
    public interface ISystemLog
    {
        /// <summary>
        /// The entries written so far.
        /// </summary>
        IList<LogEntryModel> Entries { get; }

        /// <summary>
        /// Writes an event with the values its text takes.
        /// </summary>
        void WriteEvent(LogEvent logEvent, params object[] parameters);
    }

    /// <summary>
    /// <see cref="ISystemLog.WriteEvent"/> under the name the callers use.
    /// </summary>
    public static class SystemLogNames
    {
        public static void Write(this ISystemLog log, LogEvent logEvent, params object[] parameters)
        {
            log.WriteEvent(logEvent, parameters);
        }
    }
}
