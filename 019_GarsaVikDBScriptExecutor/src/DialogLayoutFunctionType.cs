namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DialogLayoutFunctionType
    {  
        #region Private
        internal static readonly DialogLayoutFunctionType? versionList;
        #endregion
    }
}
