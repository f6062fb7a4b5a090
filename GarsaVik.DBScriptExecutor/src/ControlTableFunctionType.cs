/*
 * A sealed class with a single internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ControlTableFunctionType
    {  
        #region Private
        internal static readonly ControlTableFunctionType? versionList;
        #endregion
    }
}
