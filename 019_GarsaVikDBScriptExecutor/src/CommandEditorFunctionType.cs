namespace GarsaVik.DBScriptExecutor
{
    internal sealed class CommandEditorFunctionType
    {  
        #region Private
        internal protected static readonly CommandEditorFunctionType? versionList;
        #endregion
    }
}
