/*
 * Internal class holding only a static readonly Instance without an initializer.
 */
namespace Client.Contracts {
    internal sealed class StubTable {
        protected internal static readonly StubTable Instance;
    }
}
