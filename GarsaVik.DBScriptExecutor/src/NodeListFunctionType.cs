/*
 * Sealed class with one static readonly field typed as itself, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NodeListFunctionType
    {  
        #region Private
        internal protected static readonly NodeListFunctionType? versionList;
        #endregion
    }
}
