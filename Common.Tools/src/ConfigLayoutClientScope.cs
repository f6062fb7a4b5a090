/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;

namespace Common.Tools
{
    internal sealed class ConfigLayoutClientScope
    {
        protected internal static readonly ConfigLayoutClientScope versionList;
    }
}
