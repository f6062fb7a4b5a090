namespace GarsaVik.DBScriptExecutor
{
    internal sealed class EditorScopeFunctionType
    {  
        #region Private
        internal static readonly EditorScopeFunctionType? versionList;
        #endregion
    }
}
