/*
 * Declares a sealed class holding only a static readonly field of its own type.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ToolbarScopeFunctionType
    {

		
		protected internal static readonly ToolbarScopeFunctionType versionList;
    }
}
