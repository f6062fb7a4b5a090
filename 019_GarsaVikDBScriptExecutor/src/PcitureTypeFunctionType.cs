namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PcitureTypeFunctionType
    {  
        #region Private
        internal static readonly PcitureTypeFunctionType? versionList;
        #endregion
    }
}
