/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
namespace Common.Tools
{
    internal sealed class IconCollectionClientScope
    {
        internal static readonly IconCollectionClientScope versionList;
    }
}
