/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SolutionTreeClientScope
    {
        // FIELDS //

        internal static readonly SolutionTreeClientScope versionList = new SolutionTreeClientScope();
    }
}
