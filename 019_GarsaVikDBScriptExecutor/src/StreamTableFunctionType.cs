namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StreamTableFunctionType
    {  
        #region Private
        internal protected static readonly StreamTableFunctionType? versionList;
        #endregion
    }
}
