/*
 * Sealed class holding one internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DeploymentFactoryFunctionType
    {  
        #region Private
        internal static readonly DeploymentFactoryFunctionType? versionList;
        #endregion
    }
}
