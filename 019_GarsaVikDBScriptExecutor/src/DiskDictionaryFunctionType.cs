namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DiskDictionaryFunctionType
    {  
        #region Private
        internal protected static readonly DiskDictionaryFunctionType? versionList;
        #endregion
    }
}
