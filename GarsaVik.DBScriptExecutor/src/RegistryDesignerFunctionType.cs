/*
 * Casts an object to MethodInfo; any other non-null object throws InvalidCastException.
 */
using System.Reflection;

namespace GarsaVik.DBScriptExecutor
{
    sealed class RegistryDesignerFunctionType
    {
        internal static MethodInfo FreeComponent(object versionList)
        {
            return (MethodInfo)versionList;
        }
    }
}
