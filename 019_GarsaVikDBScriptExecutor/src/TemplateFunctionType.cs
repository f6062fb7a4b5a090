namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TemplateFunctionType
    {  
        #region Private
        internal protected static readonly TemplateFunctionType? versionList;
        #endregion
    }
}
