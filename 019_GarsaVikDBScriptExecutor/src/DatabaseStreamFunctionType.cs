namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DatabaseStreamFunctionType
    {  
        #region Private
        internal protected static readonly DatabaseStreamFunctionType? versionList;
        #endregion
    }
}
