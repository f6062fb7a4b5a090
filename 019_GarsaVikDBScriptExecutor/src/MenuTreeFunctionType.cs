namespace GarsaVik.DBScriptExecutor
{
    internal sealed class MenuTreeFunctionType
    {  
        #region Private
        internal protected static readonly MenuTreeFunctionType? versionList;
        #endregion
    }
}
