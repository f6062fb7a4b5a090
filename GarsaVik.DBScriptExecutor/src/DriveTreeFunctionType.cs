/*
 * FreeDatabase returns a new, empty, expandable MemoryStream at position zero, which the caller
 * owns and must dispose.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveTreeFunctionType
    {  
        #region Private
        internal static readonly DriveTreeFunctionType? versionList;
        #endregion

        internal static System.IO.MemoryStream FreeDatabase()
        {
            return new System.IO.MemoryStream();
        }
    }
}
