/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PackageTreeClientScope
    {
        // FIELDS //

        protected internal static readonly PackageTreeClientScope versionList = new PackageTreeClientScope();
    }
}
