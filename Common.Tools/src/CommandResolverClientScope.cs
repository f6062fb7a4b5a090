/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
using System.Windows;

namespace Common.Tools
{
    internal sealed class CommandResolverClientScope
    {
        protected internal static readonly CommandResolverClientScope versionList;
    }
}
