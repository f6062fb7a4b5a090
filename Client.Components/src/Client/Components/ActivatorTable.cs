/*
 * Sealed class whose only member is a static read-only Instance typed as itself.
 */
namespace Client.Components
{
    internal sealed class ActivatorTable
    {
        protected internal static readonly ActivatorTable Instance;
    }
}
