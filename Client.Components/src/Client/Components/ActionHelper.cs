/*
 * Sealed class with one static read-only field, Instance, of its own type.
 */
namespace Client.Components
{
    internal sealed class ActionHelper
    {
        protected internal static readonly ActionHelper Instance;
    }
}
