/*
 * Sealed class whose one internal protected static readonly field, typed as itself, stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AssemblyLoaderFunctionType
    {  
        #region Private
        internal protected static readonly AssemblyLoaderFunctionType? versionList;
        #endregion
    }
}
