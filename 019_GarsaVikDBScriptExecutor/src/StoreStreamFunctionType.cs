namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StoreStreamFunctionType
    {  
        #region Private
        internal protected static readonly StoreStreamFunctionType? versionList;
        #endregion
    }
}
