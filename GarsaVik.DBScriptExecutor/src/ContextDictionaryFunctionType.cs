/*
 * A sealed class holding one internal static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ContextDictionaryFunctionType
    {  
        #region Private
        internal static readonly ContextDictionaryFunctionType? versionList;
        #endregion
    }
}
