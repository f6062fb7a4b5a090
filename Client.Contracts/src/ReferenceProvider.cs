/*
 * Internal sealed class whose only member is a static Instance, which stays null.
 */
namespace Client.Contracts {
    internal sealed class ReferenceProvider {
        protected internal static readonly ReferenceProvider Instance;
    }
}
