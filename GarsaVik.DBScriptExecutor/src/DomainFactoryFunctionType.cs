/*
 * Casts with "as", so an object that is not a SqlServerScriptExecutor yields null instead of
 * throwing.
 */
namespace GarsaVik.DBScriptExecutor
{
    sealed class DomainFactoryFunctionType
    {
        internal static SqlServerScriptExecutor? FreeComponent(object versionList)
        {
            return versionList as SqlServerScriptExecutor;
        }
    }
}
