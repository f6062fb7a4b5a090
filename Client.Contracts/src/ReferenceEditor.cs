/*
 * Internal sealed class with a single static Instance field that is left null.
 */
namespace Client.Contracts {
    internal sealed class ReferenceEditor {
        protected internal static readonly ReferenceEditor Instance;
    }
}
