/*
 * A sealed class holding one internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StoreServiceFunctionType
    {  
        #region Private
        internal static readonly StoreServiceFunctionType? versionList;
        #endregion
    }
}
