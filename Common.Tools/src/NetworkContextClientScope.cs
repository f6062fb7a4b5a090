/*
 * Holds a shared instance plus a helper that writes an NLog Debug entry built from a message
 * format and one bool argument.
 */
namespace Common.Tools
{
    internal sealed class NetworkContextClientScope
    {
        // FIELDS //

        protected internal static readonly NetworkContextClientScope versionList = new NetworkContextClientScope();

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, bool logDisposed)
        {
            versionList.Debug(previousOutput, logDisposed);
        }
    }
}
