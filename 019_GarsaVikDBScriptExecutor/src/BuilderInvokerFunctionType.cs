namespace GarsaVik.DBScriptExecutor
{
    internal sealed class BuilderInvokerFunctionType
    {  
        #region Private
        internal protected static readonly BuilderInvokerFunctionType? versionList;
        #endregion
    }
}
