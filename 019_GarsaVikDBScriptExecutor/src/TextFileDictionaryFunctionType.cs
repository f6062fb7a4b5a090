namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TextFileDictionaryFunctionType
    {  
        #region Private
        internal protected static readonly TextFileDictionaryFunctionType? versionList;
        #endregion
    }
}
