/*
 * A sealed class whose only static readonly field, typed as itself, stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DatabaseScopeFunctionType
    {  
        #region Private
        internal protected static readonly DatabaseScopeFunctionType? versionList;
        #endregion
    }
}
