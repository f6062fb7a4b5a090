/*
 * A sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class RegistryQueueFunctionType
    {  
        #region Private
        internal protected static readonly RegistryQueueFunctionType? versionList;
        #endregion
    }
}
