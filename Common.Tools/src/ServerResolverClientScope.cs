/*
 * Holds a shared instance plus a helper that returns the second item of a string pair, e.g. ("a",
 * "b") gives "b".
 */
namespace Common.Tools
{
    internal sealed class ServerResolverClientScope
    {
        // FIELDS //

        protected internal static readonly ServerResolverClientScope versionList = new ServerResolverClientScope();

        internal static string FreeDatabase(System.Tuple<string, string> versionList)
        {
            return versionList.Item2;
        }
    }
}
