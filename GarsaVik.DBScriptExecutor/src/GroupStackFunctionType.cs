/*
 * A sealed class whose only static readonly field, of its own type, is null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class GroupStackFunctionType
    {  
        #region Private
        internal protected static readonly GroupStackFunctionType? versionList;
        #endregion
    }
}
