namespace GarsaVik.DBScriptExecutor
{
    internal sealed class BuilderDesignerFunctionType
    {  
        #region Private
        internal static readonly BuilderDesignerFunctionType? versionList;
        #endregion
    }
}
