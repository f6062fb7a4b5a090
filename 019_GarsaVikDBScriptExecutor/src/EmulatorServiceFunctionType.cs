namespace GarsaVik.DBScriptExecutor
{
    internal sealed class EmulatorServiceFunctionType
    {  
        #region Private
        internal protected static readonly EmulatorServiceFunctionType? versionList;
        #endregion
    }
}
