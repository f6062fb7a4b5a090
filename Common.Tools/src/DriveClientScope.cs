/*
 * Returns the total hours of a TimeSpan, fractions included, so 90 minutes gives 1.5.
 */
namespace Common.Tools
{
    internal sealed class DriveClientScope
    {
        internal static readonly DriveClientScope versionList;

        internal static double FreeDatabase(ref System.TimeSpan versionList)
        {
            return versionList.TotalHours;
        }
    }
}
