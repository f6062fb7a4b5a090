/*
 * A sealed class with a single internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AssemblySiteFunctionType
    {  
        #region Private
        internal static readonly AssemblySiteFunctionType? versionList;
        #endregion
    }
}
