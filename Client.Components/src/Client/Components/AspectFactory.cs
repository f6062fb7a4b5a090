/*
 * Sealed class with an internal static read-only Instance field of its own type.
 */
namespace Client.Components
{
    internal sealed class AspectFactory
    {
        internal static readonly AspectFactory Instance;
    }
}
