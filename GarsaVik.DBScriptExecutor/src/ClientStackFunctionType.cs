/*
 * Casts an object to ConstructorInfo; any other non-null object throws InvalidCastException.
 */
using System.Reflection;

namespace GarsaVik.DBScriptExecutor
{
    sealed class ClientStackFunctionType
    {
        internal static ConstructorInfo FreeComponent(object versionList)
        {
            return (ConstructorInfo)versionList;
        }
    }
}
