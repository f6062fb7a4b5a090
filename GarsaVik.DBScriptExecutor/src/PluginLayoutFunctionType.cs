/*
 * Sealed class with a single static readonly self-typed field, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PluginLayoutFunctionType
    {  
        #region Private
        internal protected static readonly PluginLayoutFunctionType? versionList;
        #endregion
    }
}
