/*
 * Holds a shared instance plus a helper that obtains a logger through NLog's
 * LogManager.GetCurrentClassLogger.
 */
namespace Common.Tools
{
    internal sealed class StoreInfoClientScope
    {
        // FIELDS //

        internal static readonly StoreInfoClientScope versionList = new StoreInfoClientScope();

        internal static NLog.Logger FreeDatabase()
        {
            return NLog.LogManager.GetCurrentClassLogger();
        }
    }
}
