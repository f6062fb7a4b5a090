/*
 * Sealed class exposing one static read-only Instance field typed as the class itself.
 */
namespace Client.Components
{
    internal sealed class ActionSerializer
    {
        protected internal static readonly ActionSerializer Instance;
    }
}
