/*
 * Internal sealed class whose only member is a static Instance, which stays null.
 */
namespace Client.Contracts {
    internal sealed class PartitionSite {
        protected internal static readonly PartitionSite Instance;
    }
}
