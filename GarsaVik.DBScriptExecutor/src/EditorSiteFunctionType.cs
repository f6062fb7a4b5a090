/*
 * A sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class EditorSiteFunctionType
    {  
        #region Private
        internal protected static readonly EditorSiteFunctionType? versionList;
        #endregion
    }
}
