/*
 * Declares only a static readonly field of its own type, left null.
 */
namespace Common.Tools
{
    internal sealed class ControlListClientScope
    {
        internal static readonly ControlListClientScope versionList;
    }
}
