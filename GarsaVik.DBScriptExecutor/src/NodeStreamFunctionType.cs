/*
 * Allocates a string array of the given length; a negative length throws OverflowException.
 */
namespace GarsaVik.DBScriptExecutor
{
    sealed class NodeStreamFunctionType
    {
        internal static string[] FreeComponent(int versionList)
        {
            return new string[versionList];
        }
    }
}
