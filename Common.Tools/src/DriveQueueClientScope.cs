/*
 * Creates a stopped System.Timers.Timer with the given interval in milliseconds;
 * DirectoryInvokerClientScope starts it, and a zero or negative interval throws ArgumentException.
 */
using System.ServiceModel.Configuration;
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class DriveQueueClientScope
    {
        internal static readonly DriveQueueClientScope versionList;

        internal static System.Timers.Timer FreeDatabase(double versionList)
        {
            return new System.Timers.Timer(versionList);
        }
    }
}
