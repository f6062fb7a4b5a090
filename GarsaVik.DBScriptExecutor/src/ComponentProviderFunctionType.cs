/*
 * Holds one internal protected static readonly field typed as this class, which remains null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ComponentProviderFunctionType
    {  
        #region Private
        internal protected static readonly ComponentProviderFunctionType? versionList;
        #endregion
    }
}
