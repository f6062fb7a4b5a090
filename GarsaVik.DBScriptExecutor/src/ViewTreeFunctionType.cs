/*
 * Declares a static field of its own type and a static method that takes a byte array and returns
 * nothing.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ViewTreeFunctionType
    {

		internal static readonly ViewTreeFunctionType versionList;

		

        internal static void FreeDatabase(byte[] versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
