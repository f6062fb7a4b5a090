/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class NetworkStreamClientScope
    {
        // FIELDS //

        protected internal static readonly NetworkStreamClientScope versionList = new NetworkStreamClientScope();
    }
}
