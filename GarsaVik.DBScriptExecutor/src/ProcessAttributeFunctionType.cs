/*
 * Holds one internal protected static readonly field typed as this class, which stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ProcessAttributeFunctionType
    {  
        #region Private
        internal protected static readonly ProcessAttributeFunctionType? versionList;
        #endregion
    }
}
