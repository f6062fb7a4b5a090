/*
 * FreeDatabase returns only the Message of an exception, dropping its type, its stack trace and
 * any inner exceptions.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PcitureAttributeFunctionType
    {  
        #region Private
        internal protected static readonly PcitureAttributeFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(System.Exception versionList)
        {
            return versionList.Message;
        }
    }
}
