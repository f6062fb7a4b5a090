/*
 * Holds one static readonly field typed as this sealed class, which keeps its null default.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AssemblySettingsFunctionType
    {  
        #region Private
        internal protected static readonly AssemblySettingsFunctionType? versionList;
        #endregion
    }
}
