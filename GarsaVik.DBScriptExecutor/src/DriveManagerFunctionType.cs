/*
 * Holds one internal static readonly field typed as this class, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveManagerFunctionType
    {  
        #region Private
        internal static readonly DriveManagerFunctionType? versionList;
        #endregion
    }
}
