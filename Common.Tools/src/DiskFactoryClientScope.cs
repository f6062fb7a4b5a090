/*
 * Logs a message together with an exception at Error level through NLog's ErrorException, which
 * records both the text and the exception.
 */
namespace Common.Tools
{
    internal sealed class DiskFactoryClientScope
    {
        protected internal static readonly DiskFactoryClientScope versionList;

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, System.Exception logDisposed)
        {
            versionList.ErrorException(previousOutput, logDisposed);
        }
    }
}
