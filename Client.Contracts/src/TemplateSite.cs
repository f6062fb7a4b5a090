/*
 * Internal class whose only member is a static Instance field, which stays null.
 */
namespace Client.Contracts {
    internal sealed class TemplateSite {
        protected internal static readonly TemplateSite Instance;
    }
}
