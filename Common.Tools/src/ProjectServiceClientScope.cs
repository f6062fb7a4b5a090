/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ProjectServiceClientScope
    {
        // FIELDS //

        internal static readonly ProjectServiceClientScope versionList = new ProjectServiceClientScope();
    }
}
