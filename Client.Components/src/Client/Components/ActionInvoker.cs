/*
 * Sealed class carrying only a static read-only Instance field of its own type.
 */
namespace Client.Components
{
    internal sealed class ActionInvoker
    {
        protected internal static readonly ActionInvoker Instance;
    }
}
