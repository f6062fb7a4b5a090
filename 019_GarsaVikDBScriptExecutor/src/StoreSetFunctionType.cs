namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StoreSetFunctionType
    {  
        #region Private
        internal protected static readonly StoreSetFunctionType? versionList;
        #endregion
    }
}
