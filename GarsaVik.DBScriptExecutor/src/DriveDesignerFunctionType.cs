/*
 * FreeDatabase logs a message at Debug level on the given NLog logger, and the message is written
 * only when that level is enabled.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveDesignerFunctionType
    {  
        #region Private
        internal protected static readonly DriveDesignerFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
        {
            versionList.Debug(previousOutput);
        }
    }
}
