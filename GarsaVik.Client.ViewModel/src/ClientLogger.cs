using System;
using NLog;

namespace GarsaVik.Client.ViewModel
{
    /// <summary>
    /// Writes where the code was called from to a log.
    /// </summary>
    public static class ClientLogger
    {
        public static void LogStackTrace(Logger logger, string message)
        {
            logger.Trace("{0}{1}{2}", message, Environment.NewLine, Environment.StackTrace);
        }
    }
}
