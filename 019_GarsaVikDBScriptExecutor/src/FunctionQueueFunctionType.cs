namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FunctionQueueFunctionType
    {  
        #region Private
        internal protected static readonly FunctionQueueFunctionType? versionList;
        #endregion
    }
}
