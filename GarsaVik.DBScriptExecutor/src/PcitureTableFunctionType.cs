/*
 * A sealed class holding one static readonly field typed as itself, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PcitureTableFunctionType
    {  
        #region Private
        internal protected static readonly PcitureTableFunctionType? versionList;
        #endregion
    }
}
