/*
 * Sealed class whose one static readonly self-typed field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ContextSiteFunctionType
    {  
        #region Private
        internal protected static readonly ContextSiteFunctionType? versionList;
        #endregion
    }
}
