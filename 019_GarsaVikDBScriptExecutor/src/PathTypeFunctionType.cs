namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PathTypeFunctionType
    {  
        #region Private
        internal protected static readonly PathTypeFunctionType? versionList;
        #endregion
    }
}
