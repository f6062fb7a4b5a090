/*
 * Sealed class whose only member, an internal protected static readonly self-typed field, stays
 * null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class CommandFactoryFunctionType
    {  
        #region Private
        internal protected static readonly CommandFactoryFunctionType? versionList;
        #endregion
    }
}
