namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DomainResolverFunctionType
    {  
        #region Private
        internal static readonly DomainResolverFunctionType? versionList;
        #endregion
    }
}
