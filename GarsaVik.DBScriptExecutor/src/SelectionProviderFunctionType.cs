/*
 * A sealed class whose only internal static readonly self-typed field is null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class SelectionProviderFunctionType
    {  
        #region Private
        internal static readonly SelectionProviderFunctionType? versionList;
        #endregion
    }
}
