/*
 * Declares only a static readonly field of its own type; nothing assigns it, so it stays null.
 */
namespace Common.Tools
{
    internal sealed class ActionContextClientScope
    {
        protected internal static readonly ActionContextClientScope versionList;
    }
}
