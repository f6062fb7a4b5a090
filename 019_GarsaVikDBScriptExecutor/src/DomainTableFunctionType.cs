namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DomainTableFunctionType
    {  
        #region Private
        internal protected static readonly DomainTableFunctionType? versionList;
        #endregion
    }
}
