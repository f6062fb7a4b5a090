/*
 * Holds one internal protected static readonly field of its own type, which remains null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StoreDictionaryFunctionType
    {  
        #region Private
        internal protected static readonly StoreDictionaryFunctionType? versionList;
        #endregion
    }
}
