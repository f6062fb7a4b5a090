/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class NetworkProviderClientScope
    {
        // FIELDS //

        protected internal static readonly NetworkProviderClientScope versionList = new NetworkProviderClientScope();
    }
}
