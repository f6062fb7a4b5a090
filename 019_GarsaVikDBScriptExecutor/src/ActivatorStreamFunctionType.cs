namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActivatorStreamFunctionType
    {  
        #region Private
        internal static readonly ActivatorStreamFunctionType? versionList;
        #endregion
    }
}
