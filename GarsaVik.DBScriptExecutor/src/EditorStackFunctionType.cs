/*
 * Sealed class whose one static readonly self-typed field is left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class EditorStackFunctionType
    {  
        #region Private
        internal protected static readonly EditorStackFunctionType? versionList;
        #endregion
    }
}
