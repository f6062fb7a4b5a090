/*
 * Holds one internal protected static readonly field of its own type, which stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FileCollectionFunctionType
    {  
        #region Private
        internal protected static readonly FileCollectionFunctionType? versionList;
        #endregion
    }
}
