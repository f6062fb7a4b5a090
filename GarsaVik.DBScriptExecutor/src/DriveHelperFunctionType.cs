/*
 * FreeDatabase wraps a memory stream in a StreamWriter that uses UTF-8 without a BOM, and written
 * text reaches the stream only after a flush.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DriveHelperFunctionType
    {  
        #region Private
        internal static readonly DriveHelperFunctionType? versionList;
        #endregion

        internal static System.IO.StreamWriter FreeDatabase(System.IO.MemoryStream versionList)
        {
            return new System.IO.StreamWriter(versionList);
        }
    }
}
