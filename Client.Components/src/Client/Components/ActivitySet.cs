/*
 * Sealed class holding a single static read-only Instance of its own type.
 */
namespace Client.Components
{
    internal sealed class ActivitySet
    {
        protected internal static readonly ActivitySet Instance;
    }
}
