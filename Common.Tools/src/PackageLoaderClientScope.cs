/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PackageLoaderClientScope
    {
        // FIELDS //

        internal static readonly PackageLoaderClientScope versionList = new PackageLoaderClientScope();
    }
}
