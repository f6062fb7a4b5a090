namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PageSerializerFunctionType
    {  
        #region Private
        internal protected static readonly PageSerializerFunctionType? versionList;
        #endregion
    }
}
