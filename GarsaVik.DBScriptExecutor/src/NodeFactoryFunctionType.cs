/*
 * A sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NodeFactoryFunctionType
    {  
        #region Private
        internal protected static readonly NodeFactoryFunctionType? versionList;
        #endregion
    }
}
