namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ServerSettingsFunctionType
    {  
        #region Private
        internal static readonly ServerSettingsFunctionType? versionList;
        #endregion
    }
}
