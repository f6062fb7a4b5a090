/*
 * Sealed class with a single static readonly field of its own type, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ComponentResolverFunctionType
    {  
        #region Private
        internal protected static readonly ComponentResolverFunctionType? versionList;
        #endregion
    }
}
