/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class RegistrySetClientScope
    {
        // FIELDS //

        protected internal static readonly RegistrySetClientScope versionList = new RegistrySetClientScope();
    }
}
