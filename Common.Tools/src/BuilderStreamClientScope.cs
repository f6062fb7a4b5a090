/*
 * Returns the total length of a TimeSpan in minutes, fractions included, so 90 seconds gives 1.5.
 */
namespace Common.Tools
{
    internal sealed class BuilderStreamClientScope
    {
        internal static readonly BuilderStreamClientScope versionList;

        internal static double FreeDatabase(ref System.TimeSpan versionList)
        {
            return versionList.TotalMinutes;
        }
    }
}
