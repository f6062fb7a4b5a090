namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NetworkFunctionType
    {  
        #region Private
        internal static readonly NetworkFunctionType? versionList;
        #endregion
    }
}
