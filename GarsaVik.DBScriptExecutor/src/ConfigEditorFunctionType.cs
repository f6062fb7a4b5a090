/*
 * A sealed class with one static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ConfigEditorFunctionType
    {  
        #region Private
        internal protected static readonly ConfigEditorFunctionType? versionList;
        #endregion
    }
}
