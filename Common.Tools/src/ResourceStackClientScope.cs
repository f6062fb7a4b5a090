/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ResourceStackClientScope
    {
        // FIELDS //

        internal static readonly ResourceStackClientScope versionList = new ResourceStackClientScope();
    }
}
