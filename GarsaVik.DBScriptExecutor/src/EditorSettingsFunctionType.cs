/*
 * Sealed class with one internal protected static readonly self-typed field, which remains null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class EditorSettingsFunctionType
    {  
        #region Private
        internal protected static readonly EditorSettingsFunctionType? versionList;
        #endregion
    }
}
