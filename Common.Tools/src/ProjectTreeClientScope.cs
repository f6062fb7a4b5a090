/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class ProjectTreeClientScope
    {
        // FIELDS //

        internal static readonly ProjectTreeClientScope versionList = new ProjectTreeClientScope();
    }
}
