/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class RegistryDictionaryClientScope
    {
        // FIELDS //

        internal static readonly RegistryDictionaryClientScope versionList = new RegistryDictionaryClientScope();
    }
}
