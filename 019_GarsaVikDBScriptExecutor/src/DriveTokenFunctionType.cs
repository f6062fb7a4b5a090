namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveTokenFunctionType
    {  
        #region Private
        internal protected static readonly DriveTokenFunctionType? versionList;
        #endregion
    }
}
