/*
 * Sealed class with one static read-only Instance field typed as itself.
 */
namespace Client.Components
{
    internal sealed class ActivatorLayout
    {
        protected internal static readonly ActivatorLayout Instance;
    }
}
