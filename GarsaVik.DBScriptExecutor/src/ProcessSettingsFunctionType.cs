/*
 * A sealed class with one internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ProcessSettingsFunctionType
    {  
        #region Private
        internal static readonly ProcessSettingsFunctionType? versionList;
        #endregion
    }
}
