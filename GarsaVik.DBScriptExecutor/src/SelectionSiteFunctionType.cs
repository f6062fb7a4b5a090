/*
 * Sealed class holding one static readonly field typed as itself, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class SelectionSiteFunctionType
    {  
        #region Private
        internal protected static readonly SelectionSiteFunctionType? versionList;
        #endregion
    }
}
