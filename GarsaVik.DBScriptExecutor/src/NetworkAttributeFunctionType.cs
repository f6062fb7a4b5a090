/*
 * Holds a single internal protected static readonly field of its own type, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NetworkAttributeFunctionType
    {  
        #region Private
        internal protected static readonly NetworkAttributeFunctionType? versionList;
        #endregion
    }
}
