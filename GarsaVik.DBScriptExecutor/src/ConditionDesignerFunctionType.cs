/*
 * A sealed class whose one internal protected static readonly self-typed field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ConditionDesignerFunctionType
    {  
        #region Private
        internal protected static readonly ConditionDesignerFunctionType? versionList;
        #endregion
    }
}
