/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ProjectOptionsClientScope
    {
        // FIELDS //

        protected internal static readonly ProjectOptionsClientScope versionList = new ProjectOptionsClientScope();
    }
}
