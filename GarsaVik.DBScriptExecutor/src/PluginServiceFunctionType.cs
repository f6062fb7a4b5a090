/*
 * A sealed class whose only static readonly field, of its own type, is null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PluginServiceFunctionType
    {  
        #region Private
        internal protected static readonly PluginServiceFunctionType? versionList;
        #endregion
    }
}
