/*
 * Sealed class whose one internal protected static readonly self-typed field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FunctionLoaderFunctionType
    {  
        #region Private
        internal protected static readonly FunctionLoaderFunctionType? versionList;
        #endregion
    }
}
