/*
 * Sealed class with one internal static read-only Instance of its own type.
 */
namespace Client.Components
{
    internal sealed class AspectSet
    {
        internal static readonly AspectSet Instance;
    }
}
