namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PaneFunctionType
    {  
        #region Private
        internal static readonly PaneFunctionType? versionList;
        #endregion
    }
}
