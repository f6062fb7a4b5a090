namespace GarsaVik.DBScriptExecutor
{
    internal sealed class RegistryInvokerFunctionType
    {  
        #region Private
        internal protected static readonly RegistryInvokerFunctionType? versionList;
        #endregion
    }
}
