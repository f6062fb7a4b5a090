/*
 * Internal class holding only a static readonly Instance without an initializer.
 */
namespace Client.Contracts {
    internal sealed class EmulatorList {
        internal static readonly EmulatorList Instance;
    }
}
