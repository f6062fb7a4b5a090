namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ComponentTableFunctionType
    {  
        #region Private
        internal static readonly ComponentTableFunctionType? versionList;
        #endregion
    }
}
