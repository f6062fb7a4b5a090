/*
 * Internal class holding only a static readonly Instance without an initializer.
 */
namespace Client.Contracts {
    internal sealed class VectorToken {
        protected internal static readonly VectorToken Instance;
    }
}
