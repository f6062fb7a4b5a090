/*
 * Sealed class whose only member is a static read-only Instance typed as itself.
 */
namespace Client.Components
{
    internal sealed class AspectEditor
    {
        protected internal static readonly AspectEditor Instance;
    }
}
