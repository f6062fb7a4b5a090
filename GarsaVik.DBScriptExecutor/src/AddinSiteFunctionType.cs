/*
 * Sealed class whose only member is a self-typed static readonly field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AddinSiteFunctionType
    {  
        #region Private
        internal protected static readonly AddinSiteFunctionType? versionList;
        #endregion
    }
}
