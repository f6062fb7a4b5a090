/*
 * A sealed class whose one internal protected static readonly self-typed field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NetworkDesignerFunctionType
    {  
        #region Private
        internal protected static readonly NetworkDesignerFunctionType? versionList;
        #endregion
    }
}
