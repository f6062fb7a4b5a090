/*
 * Holds one shared static byte array that is not readonly, so any code in the namespace can assign
 * it.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ToolbarFactoryFunctionType
    {

		internal static byte[] versionList;

		
    }
}
