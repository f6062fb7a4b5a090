/*
 * FreeDatabase logs at Info level and treats the first string as a template, so "Ran {0}" with
 * "v2.sql" logs "Ran v2.sql".
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveSetFunctionType
    {  
        #region Private
        internal protected static readonly DriveSetFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, string logDisposed)
        {
            versionList.Info(previousOutput, logDisposed);
        }
    }
}
