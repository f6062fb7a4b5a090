namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AspectTypeFunctionType
    {  
        #region Private
        internal protected static readonly AspectTypeFunctionType? versionList;
        #endregion
    }
}
