/*
 * Internal class holding only a static readonly Instance without an initializer.
 */
namespace Client.Contracts {
    internal sealed class PaneSet {
        protected internal static readonly PaneSet Instance;
    }
}
