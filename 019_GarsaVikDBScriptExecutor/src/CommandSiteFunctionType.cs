namespace GarsaVik.DBScriptExecutor
{
    internal sealed class CommandSiteFunctionType
    {  
        #region Private
        internal static readonly CommandSiteFunctionType? versionList;
        #endregion
    }
}
