/*
 * Allocates an object array of the given length; a negative length throws OverflowException.
 */
namespace GarsaVik.DBScriptExecutor
{
    sealed class AspectTableFunctionType
    {
        internal static object[] FreeComponent(int versionList)
        {
            return new object[versionList];
        }
    }
}
