/*
 * Holds a shared instance plus a helper that logs a message and an exception through the given
 * NLog logger, at a log level chosen on each call.
 */
namespace Common.Tools
{
    internal sealed class SolutionServiceClientScope
    {
        // FIELDS //

        protected internal static readonly SolutionServiceClientScope versionList = new SolutionServiceClientScope();

        internal static void FreeDatabase(NLog.Logger versionList, NLog.LogLevel previousOutput, string logDisposed, System.Exception @lock)
        {
            versionList.Log(previousOutput, logDisposed, @lock);
        }
    }
}
