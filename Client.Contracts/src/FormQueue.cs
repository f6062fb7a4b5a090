/*
 * Internal class whose only member is a static Instance field, which stays null.
 */
namespace Client.Contracts {
    internal sealed class FormQueue {
        protected internal static readonly FormQueue Instance;
    }
}
