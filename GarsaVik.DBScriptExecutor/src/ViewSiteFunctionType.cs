/*
 * Logs a message together with its exception at Error level on the NLog logger it is given, using
 * a static helper.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ViewSiteFunctionType
    {

		
		protected internal static readonly ViewSiteFunctionType versionList;

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, System.Exception logDisposed)
        {
            // The exception goes to NLog with the message, so its details appear in the log entry.
            versionList.ErrorException(previousOutput, logDisposed);
        }
    }
}
