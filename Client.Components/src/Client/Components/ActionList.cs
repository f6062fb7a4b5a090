/*
 * Sealed class declaring one static read-only Instance field of the same type.
 */
namespace Client.Components
{
    internal sealed class ActionList
    {
        protected internal static readonly ActionList Instance;
    }
}
