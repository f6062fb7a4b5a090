using System.Windows.Controls;

using NLog;

namespace GarsaVik.Client.UIX.States.Models
{
    internal static class VectorExtension
    {
        /// <summary>
        /// Traces the side that a new tab pane docks on.
        /// </summary>
        public static void Parse(Logger logger, Dock dock)
        {
            logger.Trace(dock);
        }
    }
}
