namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ServerFactoryFunctionType
    {  
        #region Private
        internal protected static readonly ServerFactoryFunctionType? versionList;
        #endregion
    }
}
