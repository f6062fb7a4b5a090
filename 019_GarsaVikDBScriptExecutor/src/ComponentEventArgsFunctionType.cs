namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ComponentEventArgsFunctionType
    {  
        #region Private
        internal protected static readonly ComponentEventArgsFunctionType? versionList;
        #endregion
    }
}
