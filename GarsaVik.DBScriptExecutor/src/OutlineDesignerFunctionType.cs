/*
 * Sealed class holding a single internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class OutlineDesignerFunctionType
    {  
        #region Private
        internal static readonly OutlineDesignerFunctionType? versionList;
        #endregion
    }
}
