namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActionFunctionType
    {  
        #region Private
        internal protected static readonly ActionFunctionType? versionList;
        #endregion
    }
}
