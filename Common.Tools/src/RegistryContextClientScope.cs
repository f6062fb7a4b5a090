/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class RegistryContextClientScope
    {
        // FIELDS //

        protected internal static readonly RegistryContextClientScope versionList = new RegistryContextClientScope();
    }
}
