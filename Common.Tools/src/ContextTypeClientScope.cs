/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
namespace Common.Tools
{
    internal sealed class ContextTypeClientScope
    {
        protected internal static readonly ContextTypeClientScope versionList;
    }
}
