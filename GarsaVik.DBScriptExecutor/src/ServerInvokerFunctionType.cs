/*
 * A sealed class with a single internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ServerInvokerFunctionType
    {  
        #region Private
        internal static readonly ServerInvokerFunctionType? versionList;
        #endregion
    }
}
