namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DeviceSiteFunctionType
    {  
        #region Private
        internal static readonly DeviceSiteFunctionType? versionList;
        #endregion
    }
}
