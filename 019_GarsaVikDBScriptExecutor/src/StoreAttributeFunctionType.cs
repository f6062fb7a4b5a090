namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StoreAttributeFunctionType
    {  
        #region Private
        internal protected static readonly StoreAttributeFunctionType? versionList;
        #endregion
    }
}
