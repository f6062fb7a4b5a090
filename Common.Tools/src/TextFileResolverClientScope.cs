/*
 * Holds a single shared readonly instance of its own class, created when the type initialises.
 */
namespace Common.Tools
{
    using System.ComponentModel.Composition;

    internal sealed class TextFileResolverClientScope
    {
        // FIELDS //

        internal static readonly TextFileResolverClientScope versionList = new TextFileResolverClientScope();
    }
}
