namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ConditionListFunctionType
    {  
        #region Private
        internal static readonly ConditionListFunctionType? versionList;
        #endregion
    }
}
