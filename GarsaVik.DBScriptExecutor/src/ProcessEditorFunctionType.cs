/*
 * Sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ProcessEditorFunctionType
    {  
        #region Private
        internal protected static readonly ProcessEditorFunctionType? versionList;
        #endregion
    }
}
