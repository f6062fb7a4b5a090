namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FormTreeFunctionType
    {  
        #region Private
        internal protected static readonly FormTreeFunctionType? versionList;
        #endregion
    }
}
