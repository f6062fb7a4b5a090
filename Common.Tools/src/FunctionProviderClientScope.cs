/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes two strings and is typed to return a bool.
 */
namespace Common.Tools
{
    internal sealed class FunctionProviderClientScope
    {
        protected internal static readonly FunctionProviderClientScope versionList;

        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
