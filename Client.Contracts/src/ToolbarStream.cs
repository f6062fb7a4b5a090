/*
 * Internal class holding only a static readonly Instance without an initializer.
 */
namespace Client.Contracts {
    internal sealed class ToolbarStream {
        internal static readonly ToolbarStream Instance;
    }
}
