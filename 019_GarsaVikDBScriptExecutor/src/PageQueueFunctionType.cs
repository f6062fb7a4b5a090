namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PageQueueFunctionType
    {  
        #region Private
        internal protected static readonly PageQueueFunctionType? versionList;
        #endregion
    }
}
