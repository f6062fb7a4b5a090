/*
 * Sealed class exposing an internal static read-only Instance field typed as itself.
 */
namespace Client.Components
{
    internal sealed class AspectProvider
    {
        internal static readonly AspectProvider Instance;
    }
}
