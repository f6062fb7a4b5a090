/*
 * Sealed class whose one internal static readonly self-typed field is null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class RegistryFunctionType
    {  
        #region Private
        internal static readonly RegistryFunctionType? versionList;
        #endregion
    }
}
