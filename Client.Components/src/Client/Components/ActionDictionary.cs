/*
 * Sealed class exposing a single static read-only Instance field typed as itself.
 */
namespace Client.Components
{
    internal sealed class ActionDictionary
    {
        protected internal static readonly ActionDictionary Instance;
    }
}
