/*
 * Holds a single internal protected static readonly field of its own type, which stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ConnectionListFunctionType
    {  
        #region Private
        internal protected static readonly ConnectionListFunctionType? versionList;
        #endregion
    }
}
