/*
 * Sealed class whose one internal static readonly self-typed field is null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PcitureManagerFunctionType
    {  
        #region Private
        internal static readonly PcitureManagerFunctionType? versionList;
        #endregion
    }
}
