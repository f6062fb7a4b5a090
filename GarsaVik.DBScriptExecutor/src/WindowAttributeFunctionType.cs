/*
 * Declares a static field of its own type and a static method that takes a stream and returns a
 * long.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class WindowAttributeFunctionType
    {

		
		protected internal static readonly WindowAttributeFunctionType versionList;

        internal static long FreeDatabase(System.IO.Stream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
