/*
 * A sealed class holding one static readonly field typed as itself, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FunctionScopeFunctionType
    {  
        #region Private
        internal protected static readonly FunctionScopeFunctionType? versionList;
        #endregion
    }
}
