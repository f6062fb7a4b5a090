/*
 * Sealed class with a single static readonly field typed as itself.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ToolboxHelperFunctionType
    {

		internal static readonly ToolboxHelperFunctionType versionList;

		
    }
}
