/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PackageClientScope
    {
        // FIELDS //

        internal static readonly PackageClientScope versionList = new PackageClientScope();
    }
}
