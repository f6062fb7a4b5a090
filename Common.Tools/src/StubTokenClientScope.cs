/*
 * Holds a shared instance plus a helper that takes an Assembly and is typed to return a string
 * array; every call raises NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class StubTokenClientScope
    {
        // FIELDS //

        protected internal static readonly StubTokenClientScope versionList = new StubTokenClientScope();

        internal static string[] FreeDatabase(System.Reflection.Assembly versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
