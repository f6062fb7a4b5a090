namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveDesignerFunctionType
    {  
        #region Private
        internal protected static readonly DriveDesignerFunctionType? versionList;
        #endregion
    }
}
