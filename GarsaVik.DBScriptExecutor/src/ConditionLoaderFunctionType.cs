/*
 * Sealed class holding one internal protected static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ConditionLoaderFunctionType
    {  
        #region Private
        internal protected static readonly ConditionLoaderFunctionType? versionList;
        #endregion
    }
}
