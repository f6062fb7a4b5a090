/*
 * A sealed class whose only static readonly field, of its own type, stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DomainStackFunctionType
    {  
        #region Private
        internal protected static readonly DomainStackFunctionType? versionList;
        #endregion
    }
}
