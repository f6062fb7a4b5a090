/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PackageAttributeClientScope
    {
        // FIELDS //

        internal static readonly PackageAttributeClientScope versionList = new PackageAttributeClientScope();
    }
}
