namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PluginCollectionFunctionType
    {  
        #region Private
        internal protected static readonly PluginCollectionFunctionType? versionList;
        #endregion
    }
}
