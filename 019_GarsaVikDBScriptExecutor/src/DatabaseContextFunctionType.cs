namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DatabaseContextFunctionType
    {  
        #region Private
        internal static readonly DatabaseContextFunctionType? versionList;
        #endregion
    }
}
