/*
 * Holds a shared instance plus a helper that adds two decimals, e.g. 1.5 and 2.25 give 3.75; a sum
 * out of decimal range raises OverflowException.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class ProjectSetClientScope
    {
        // FIELDS //

        internal static readonly ProjectSetClientScope versionList = new ProjectSetClientScope();

        internal static decimal FreeDatabase(decimal versionList, decimal previousOutput)
        {
            return versionList + previousOutput;
        }
    }
}
