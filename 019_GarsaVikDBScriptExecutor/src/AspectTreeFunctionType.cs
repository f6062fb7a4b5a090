namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AspectTreeFunctionType
    {  
        #region Private
        internal static readonly AspectTreeFunctionType? versionList;
        #endregion
    }
}
