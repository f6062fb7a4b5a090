namespace GarsaVik.DBScriptExecutor
{
    internal sealed class SolutionSiteFunctionType
    {  
        #region Private
        internal protected static readonly SolutionSiteFunctionType? versionList;
        #endregion
    }
}
