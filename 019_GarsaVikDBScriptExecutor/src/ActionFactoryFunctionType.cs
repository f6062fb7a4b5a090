namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActionFactoryFunctionType
    {  
        #region Private
        internal protected static readonly ActionFactoryFunctionType? versionList;
        #endregion
    }
}
