/*
 * A sealed class whose one static readonly self-typed field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NodeTypeFunctionType
    {  
        #region Private
        internal protected static readonly NodeTypeFunctionType? versionList;
        #endregion
    }
}
