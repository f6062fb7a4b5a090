/*
 * Sealed class whose only member, an internal static readonly self-typed field, is null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NodeEventArgsFunctionType
    {  
        #region Private
        internal static readonly NodeEventArgsFunctionType? versionList;
        #endregion
    }
}
