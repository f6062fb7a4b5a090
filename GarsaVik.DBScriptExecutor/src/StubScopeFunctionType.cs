/*
 * Sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StubScopeFunctionType
    {  
        #region Private
        internal protected static readonly StubScopeFunctionType? versionList;
        #endregion
    }
}
