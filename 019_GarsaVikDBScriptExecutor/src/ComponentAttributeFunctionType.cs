namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ComponentAttributeFunctionType
    {  
        #region Private
        internal static readonly ComponentAttributeFunctionType? versionList;
        #endregion
    }
}
