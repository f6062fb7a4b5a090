/*
 * A sealed class holding one internal static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DiskTreeFunctionType
    {  
        #region Private
        internal static readonly DiskTreeFunctionType? versionList;
        #endregion
    }
}
