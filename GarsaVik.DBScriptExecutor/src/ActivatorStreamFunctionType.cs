/*
 * FreeDatabase deletes the file at the given path with File.Delete, which raises no error when the
 * file is already missing.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActivatorStreamFunctionType
    {  
        #region Private
        internal static readonly ActivatorStreamFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(string versionList)
        {
            System.IO.File.Delete(versionList);
        }
    }
}
