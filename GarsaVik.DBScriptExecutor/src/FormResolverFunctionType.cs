/*
 * A sealed class with one internal static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FormResolverFunctionType
    {  
        #region Private
        internal static readonly FormResolverFunctionType? versionList;
        #endregion
    }
}
