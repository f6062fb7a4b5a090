/*
 * Returns a ParameterInfo array's LongLength as nuint; a null array throws NullReferenceException.
 */
using System.Reflection;

namespace GarsaVik.DBScriptExecutor
{
    sealed class ReferenceQueueFunctionType
    {
        internal static nuint FreeComponent(ParameterInfo[] versionList)
        {
            return (nuint)versionList.LongLength;
        }
    }
}
