namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveSetFunctionType
    {  
        #region Private
        internal protected static readonly DriveSetFunctionType? versionList;
        #endregion
    }
}
