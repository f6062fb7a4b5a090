/*
 * Allocates a byte array of the given length; a negative length throws OverflowException.
 */
namespace GarsaVik.DBScriptExecutor
{
    sealed class SymbolTreeFunctionType
    {
        internal static byte[] FreeComponent(int versionList)
        {
            return new byte[versionList];
        }
    }
}
