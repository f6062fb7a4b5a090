/*
 * Declares a sealed class with a static field of its own type and a static method that takes an
 * assembly and returns a string.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ToolbarDictionaryFunctionType
    {

		
		protected internal static readonly ToolbarDictionaryFunctionType versionList;

        internal static string FreeDatabase(System.Reflection.Assembly versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
