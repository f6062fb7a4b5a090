/*
 * Sealed class with a single static readonly self-typed field, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class GroupSetFunctionType
    {  
        #region Private
        internal protected static readonly GroupSetFunctionType? versionList;
        #endregion
    }
}
