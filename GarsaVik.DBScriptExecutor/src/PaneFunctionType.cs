/*
 * FreeDatabase checks with File.Exists whether a file exists, and a null, empty or inaccessible
 * path returns false rather than throwing.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PaneFunctionType
    {  
        #region Private
        internal static readonly PaneFunctionType? versionList;
        #endregion

        internal static bool FreeDatabase(string versionList)
        {
            return System.IO.File.Exists(versionList);
        }
    }
}
