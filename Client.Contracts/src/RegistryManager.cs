/*
 * Returns a new random Guid from Guid.NewGuid on every call.
 */
namespace Client.Contracts {
    internal sealed class RegistryManager {
        internal static readonly RegistryManager Instance;

        internal static System.Guid FreeDatabase()
        {
            return System.Guid.NewGuid();
        }
    }
}
