namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FormServiceFunctionType
    {  
        #region Private
        internal protected static readonly FormServiceFunctionType? versionList;
        #endregion
    }
}
