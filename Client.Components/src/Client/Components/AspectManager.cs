/*
 * Sealed class holding an internal static read-only Instance of the same type.
 */
namespace Client.Components
{
    internal sealed class AspectManager
    {
        internal static readonly AspectManager Instance;
    }
}
