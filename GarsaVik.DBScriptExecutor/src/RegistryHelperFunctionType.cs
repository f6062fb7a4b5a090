/*
 * Casts an object to string, throwing InvalidCastException for other types.
 */
namespace GarsaVik.DBScriptExecutor
{
    sealed class RegistryHelperFunctionType
    {
        internal static string FreeComponent(object versionList)
        {
            return (string)versionList;
        }
    }
}
