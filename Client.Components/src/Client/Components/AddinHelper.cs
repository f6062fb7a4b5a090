/*
 * Sealed class carrying only a static read-only Instance of its own type.
 */
namespace Client.Components
{
    internal sealed class AddinHelper
    {
        protected internal static readonly AddinHelper Instance;
    }
}
