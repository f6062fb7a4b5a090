/*
 * Returns a FileInfo array's LongLength as nuint; a null array throws NullReferenceException.
 */
namespace GarsaVik.DBScriptExecutor
{
    sealed class SymbolScopeFunctionType
    {
        internal static nuint FreeComponent(System.IO.FileInfo[] versionList)
        {
            return (nuint)versionList.LongLength;
        }
    }
}
