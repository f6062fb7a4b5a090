namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DomainLoaderFunctionType
    {  
        #region Private
        internal protected static readonly DomainLoaderFunctionType? versionList;
        #endregion
    }
}
