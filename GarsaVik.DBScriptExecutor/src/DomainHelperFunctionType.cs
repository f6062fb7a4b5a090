/*
 * Sealed class with a single static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DomainHelperFunctionType
    {  
        #region Private
        internal static readonly DomainHelperFunctionType? versionList;
        #endregion
    }
}
