/*
 * Holds a single internal protected static readonly field of its own type, which stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ReferenceAttributeFunctionType
    {  
        #region Private
        internal protected static readonly ReferenceAttributeFunctionType? versionList;
        #endregion
    }
}
