/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
namespace Common.Tools
{
    internal sealed class IconTokenClientScope
    {
        protected internal static readonly IconTokenClientScope versionList;
    }
}
