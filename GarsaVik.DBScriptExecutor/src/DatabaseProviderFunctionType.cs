/*
 * Sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DatabaseProviderFunctionType
    {  
        #region Private
        internal static readonly DatabaseProviderFunctionType? versionList;
        #endregion
    }
}
