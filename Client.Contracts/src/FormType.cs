/*
 * Internal sealed class whose only member is a static Instance, which stays null.
 */
namespace Client.Contracts {
    internal sealed class FormType {
        protected internal static readonly FormType Instance;
    }
}
