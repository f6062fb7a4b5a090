/*
 * Internal class holding only a static readonly Instance without an initializer.
 */
namespace Client.Contracts {
    internal sealed class RegistryToken {
        protected internal static readonly RegistryToken Instance;
    }
}
