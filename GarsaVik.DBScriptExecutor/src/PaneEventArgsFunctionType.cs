/*
 * A sealed class with one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PaneEventArgsFunctionType
    {  
        #region Private
        internal protected static readonly PaneEventArgsFunctionType? versionList;
        #endregion
    }
}
