/*
 * Sealed class exposing a static read-only Instance field of the same class.
 */
namespace Client.Components
{
    internal sealed class ActivatorScope
    {
        protected internal static readonly ActivatorScope Instance;
    }
}
