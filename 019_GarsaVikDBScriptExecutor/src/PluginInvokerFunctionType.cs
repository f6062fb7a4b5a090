namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PluginInvokerFunctionType
    {  
        #region Private
        internal protected static readonly PluginInvokerFunctionType? versionList;
        #endregion
    }
}
