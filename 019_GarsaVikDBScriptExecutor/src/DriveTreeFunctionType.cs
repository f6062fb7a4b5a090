namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveTreeFunctionType
    {  
        #region Private
        internal static readonly DriveTreeFunctionType? versionList;
        #endregion
    }
}
