/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ServerManagerClientScope
    {
        // FIELDS //

        internal static readonly ServerManagerClientScope versionList = new ServerManagerClientScope();
    }
}
