/*
 * Holds a shared instance plus a helper that adds a fractional number of days to a DateTime, e.g.
 * 0.5 adds twelve hours.
 */
namespace Common.Tools
{
    internal sealed class NodeQueueClientScope
    {
        // FIELDS //

        internal static readonly NodeQueueClientScope versionList = new NodeQueueClientScope();

        internal static System.DateTime FreeDatabase(ref System.DateTime versionList, double previousOutput)
        {
            return versionList.AddDays(previousOutput);
        }
    }
}
