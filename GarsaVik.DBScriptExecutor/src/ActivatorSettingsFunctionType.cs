/*
 * Sealed class with one internal protected static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActivatorSettingsFunctionType
    {  
        #region Private
        internal protected static readonly ActivatorSettingsFunctionType? versionList;
        #endregion
    }
}
