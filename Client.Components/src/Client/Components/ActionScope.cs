/*
 * Sealed class whose only member is a static read-only Instance of itself.
 */
namespace Client.Components
{
    internal sealed class ActionScope
    {
        protected internal static readonly ActionScope Instance;
    }
}
