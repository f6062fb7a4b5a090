/*
 * Internal sealed class with a single static Instance field that is left null.
 */
namespace Client.Contracts {
    internal sealed class MenuItem {
        protected internal static readonly MenuItem Instance;
    }
}
