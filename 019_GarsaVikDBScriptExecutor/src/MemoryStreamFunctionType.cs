namespace GarsaVik.DBScriptExecutor
{
    internal sealed class MemoryStreamFunctionType
    {  
        #region Private
        internal protected static readonly MemoryStreamFunctionType? versionList;
        #endregion
    }
}
