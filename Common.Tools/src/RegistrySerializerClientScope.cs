/*
 * Holds a single shared readonly instance of its own class, created when the type initialises.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class RegistrySerializerClientScope
    {
        // FIELDS //
        internal static readonly RegistrySerializerClientScope versionList = new RegistrySerializerClientScope();
    }
}
