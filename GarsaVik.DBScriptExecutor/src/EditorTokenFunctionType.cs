/*
 * A sealed class with a single static readonly field typed as itself, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class EditorTokenFunctionType
    {  
        #region Private
        internal protected static readonly EditorTokenFunctionType? versionList;
        #endregion
    }
}
