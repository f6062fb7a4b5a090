/*
 * A sealed class exposing one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AddinProviderFunctionType
    {  
        #region Private
        internal protected static readonly AddinProviderFunctionType? versionList;
        #endregion
    }
}
