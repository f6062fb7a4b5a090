/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ServerServiceClientScope
    {
        // FIELDS //

        internal static readonly ServerServiceClientScope versionList = new ServerServiceClientScope();
    }
}
