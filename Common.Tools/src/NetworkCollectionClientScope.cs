/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    internal sealed class NetworkCollectionClientScope
    {
        // FIELDS //

        protected internal static readonly NetworkCollectionClientScope versionList = new NetworkCollectionClientScope();
    }
}
