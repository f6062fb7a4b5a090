/*
 * Holds one internal protected static readonly field typed as this class, which stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class LineSerializerFunctionType
    {  
        #region Private
        internal protected static readonly LineSerializerFunctionType? versionList;
        #endregion
    }
}
