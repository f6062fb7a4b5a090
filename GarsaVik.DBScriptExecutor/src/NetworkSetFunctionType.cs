/*
 * Sealed class holding one static readonly field typed as itself, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NetworkSetFunctionType
    {  
        #region Private
        internal protected static readonly NetworkSetFunctionType? versionList;
        #endregion
    }
}
