using System.Collections.Generic;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Orders collected data by priority, keeping rare and external information distinguishable.
    /// </summary>
    public interface IReportPriority
    {
        /// <summary>
        /// Get ReportInfo and generate data, like keyboards is rare and external information 
        /// </summary>
        /// <param name="reports">Generated reports</param>
        /// <returns>Prioritized reports</returns>
        List<ReportData> SortReportsData(IList<ReportDataResult> reports);
    }
}
