namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ClientLayoutFunctionType
    {  
        #region Private
        internal protected static readonly ClientLayoutFunctionType? versionList;
        #endregion
    }
}
