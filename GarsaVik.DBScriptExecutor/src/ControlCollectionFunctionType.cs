/*
 * Holds one internal protected static readonly field typed as this class, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ControlCollectionFunctionType
    {  
        #region Private
        internal protected static readonly ControlCollectionFunctionType? versionList;
        #endregion
    }
}
