/*
 * A sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class MenuTypeFunctionType
    {  
        #region Private
        internal protected static readonly MenuTypeFunctionType? versionList;
        #endregion
    }
}
