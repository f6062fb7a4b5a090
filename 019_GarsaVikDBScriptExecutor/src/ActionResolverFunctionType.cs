namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActionResolverFunctionType
    {  
        #region Private
        internal static readonly ActionResolverFunctionType? versionList;
        #endregion
    }
}
