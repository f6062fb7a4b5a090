namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DialogInfoFunctionType
    {  
        #region Private
        internal static readonly DialogInfoFunctionType? versionList;
        #endregion
    }
}
