/*
 * Declares only a static readonly field typed as its own class.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class WindowLoaderFunctionType
    {

		
		protected internal static readonly WindowLoaderFunctionType versionList;
    }
}
