namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TemplateOptionsFunctionType
    {  
        #region Private
        internal protected static readonly TemplateOptionsFunctionType? versionList;
        #endregion
    }
}
