/*
 * Sealed class whose only member is an internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ConnectionHelperFunctionType
    {  
        #region Private
        internal static readonly ConnectionHelperFunctionType? versionList;
        #endregion
    }
}
