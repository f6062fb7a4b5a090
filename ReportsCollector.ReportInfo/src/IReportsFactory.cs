using System.Collections.Generic;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Builds the list of report sources to query.
    /// </summary>
    public interface IReportsFactory
    {
       /// <summary>
       /// Create reports
       /// </summary>
       /// <returns>List of reports</returns>
        List<IReportInfo> CreateReports();
    }
}
