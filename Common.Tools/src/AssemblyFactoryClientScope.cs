/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes a string and two ints and is typed to return a string.
 */
namespace Common.Tools
{
    internal sealed class AssemblyFactoryClientScope
    {
        protected internal static readonly AssemblyFactoryClientScope versionList;

        internal static string FreeDatabase(string versionList, int previousOutput, int logDisposed)
        {
            throw new System.NotSupportedException();
        }
    }
}
