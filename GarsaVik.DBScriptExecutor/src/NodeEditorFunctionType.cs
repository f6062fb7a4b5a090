/*
 * A sealed class with a single static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NodeEditorFunctionType
    {  
        #region Private
        internal protected static readonly NodeEditorFunctionType? versionList;
        #endregion
    }
}
