/*
 * Returns a FieldInfo array's LongLength as nuint; a null array throws NullReferenceException.
 */
using System.Reflection;

namespace GarsaVik.DBScriptExecutor
{
    sealed class ConditionFactoryFunctionType
    {
        internal static nuint FreeComponent(FieldInfo[] versionList)
        {
            return (nuint)versionList.LongLength;
        }
    }
}
