/*
 * Sealed class with one static readonly field typed as itself, keeping its null default.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ConnectionServiceFunctionType
    {  
        #region Private
        internal protected static readonly ConnectionServiceFunctionType? versionList;
        #endregion
    }
}
