/*
 * Sealed class with one static read-only Instance field of its own type.
 */
namespace Client.Components
{
    internal sealed class Aspect
    {
        protected internal static readonly Aspect Instance;
    }
}
