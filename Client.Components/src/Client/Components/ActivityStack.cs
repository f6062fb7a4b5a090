/*
 * Sealed class with an internal static read-only Instance field typed as itself.
 */
namespace Client.Components
{
    internal sealed class ActivityStack
    {
        internal static readonly ActivityStack Instance;
    }
}
