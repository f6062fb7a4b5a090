/*
 * Returns a string array's LongLength as nuint; a null array throws NullReferenceException.
 */
namespace GarsaVik.DBScriptExecutor
{
    sealed class SolutionFactoryFunctionType
    {
        internal static nuint FreeComponent(string[] versionList)
        {
            return (nuint)versionList.LongLength;
        }
    }
}
