/*
 * Sealed class with one static readonly field typed as itself, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StoreSettingsFunctionType
    {  
        #region Private
        internal protected static readonly StoreSettingsFunctionType? versionList;
        #endregion
    }
}
