/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SolutionTableClientScope
    {
        // FIELDS //

        protected internal static readonly SolutionTableClientScope versionList = new SolutionTableClientScope();
    }
}
