namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ControlManagerFunctionType
    {  
        #region Private
        internal protected static readonly ControlManagerFunctionType? versionList;
        #endregion
    }
}
