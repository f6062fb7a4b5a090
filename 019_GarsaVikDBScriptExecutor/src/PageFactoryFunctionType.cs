namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PageFactoryFunctionType
    {  
        #region Private
        internal protected static readonly PageFactoryFunctionType? versionList;
        #endregion
    }
}
