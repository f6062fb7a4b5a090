namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveHelperFunctionType
    {  
        #region Private
        internal static readonly DriveHelperFunctionType? versionList;
        #endregion
    }
}
