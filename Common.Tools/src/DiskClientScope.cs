/*
 * Declares only a static readonly field of its own type, left null.
 */
namespace Common.Tools
{
    internal sealed class DiskClientScope
    {
        internal static readonly DiskClientScope versionList;
    }
}
