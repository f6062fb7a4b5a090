namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TemplateTableFunctionType
    {  
        #region Private
        internal static readonly TemplateTableFunctionType? versionList;
        #endregion
    }
}
