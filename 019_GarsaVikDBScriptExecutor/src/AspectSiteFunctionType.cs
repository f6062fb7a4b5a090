namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AspectSiteFunctionType
    {  
        #region Private
        internal static readonly AspectSiteFunctionType? versionList;
        #endregion
    }
}
