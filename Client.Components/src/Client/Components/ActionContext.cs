/*
 * Sealed class whose one member is a static read-only Instance field of its own type.
 */
namespace Client.Components
{
    internal sealed class ActionContext
    {
        protected internal static readonly ActionContext Instance;
    }
}
