namespace GarsaVik.DBScriptExecutor
{
    internal sealed class CommandDictionaryFunctionType
    {  
        #region Private
        internal static readonly CommandDictionaryFunctionType? versionList;
        #endregion
    }
}
