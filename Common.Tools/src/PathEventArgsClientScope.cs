/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    using System.ComponentModel.Composition;

    internal sealed class PathEventArgsClientScope
    {
        // FIELDS //

        protected internal static readonly PathEventArgsClientScope versionList = new PathEventArgsClientScope();
    }
}
