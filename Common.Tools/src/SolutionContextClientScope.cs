/*
 * Holds a shared instance plus a helper that gives a TimeSpan's length in fractional days, e.g. 36
 * hours yields 1.5.
 */
namespace Common.Tools
{
    internal sealed class SolutionContextClientScope
    {
        // FIELDS //

        internal static readonly SolutionContextClientScope versionList = new SolutionContextClientScope();

        internal static double FreeDatabase(ref System.TimeSpan versionList)
        {
            return versionList.TotalDays;
        }
    }
}
