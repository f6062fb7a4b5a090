/*
 * Sealed class with a single static read-only Instance field of its own type.
 */
namespace Client.Components
{
    internal sealed class Addin
    {
        protected internal static readonly Addin Instance;
    }
}
