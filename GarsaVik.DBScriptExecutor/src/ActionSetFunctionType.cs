/*
 * A sealed class whose only member is a static readonly field of its own type, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActionSetFunctionType
    {  
        #region Private
        internal static readonly ActionSetFunctionType? versionList;
        #endregion
    }
}
