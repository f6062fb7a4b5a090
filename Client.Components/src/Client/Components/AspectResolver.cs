/*
 * Sealed class whose only member is an internal static read-only Instance field.
 */
namespace Client.Components
{
    internal sealed class AspectResolver
    {
        internal static readonly AspectResolver Instance;
    }
}
