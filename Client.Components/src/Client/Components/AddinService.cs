/*
 * Sealed class declaring one static read-only Instance field of the same class.
 */
namespace Client.Components
{
    internal sealed class AddinService
    {
        protected internal static readonly AddinService Instance;
    }
}
