/*
 * FreeDatabase returns the SeriesPoint stored in a DevExpress ChartHitInfo, the result object of a
 * chart hit test.
 */
namespace Client.Components
{
    internal sealed class ActivityTable
    {
        protected internal static readonly ActivityTable Instance;

        internal static DevExpress.Xpf.Charts.SeriesPoint FreeDatabase(DevExpress.Xpf.Charts.ChartHitInfo versionList)
        {
            return versionList.SeriesPoint;
        }
    }
}
