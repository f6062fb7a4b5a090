namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DatabaseServiceFunctionType
    {  
        #region Private
        internal protected static readonly DatabaseServiceFunctionType? versionList;
        #endregion
    }
}
