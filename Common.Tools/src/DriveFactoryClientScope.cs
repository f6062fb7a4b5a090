/*
 * Writes an NLog message at Debug level, formatted with one int argument, so "count {0}" with 3
 * logs "count 3" when Debug is enabled.
 */
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Common.Tools
{
    internal sealed class DriveFactoryClientScope
    {
        protected internal static readonly DriveFactoryClientScope versionList;

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, int logDisposed)
        {
            versionList.Debug(previousOutput, logDisposed);
        }
    }
}
