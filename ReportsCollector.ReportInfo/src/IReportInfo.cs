using System.Threading.Tasks;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// One report source; ReportName also becomes the serialized file name.
    /// </summary>
    public interface IReportInfo
    {
        /// <summary>
        /// Report Name
        /// </summary>
        string ReportName { get; }
        /// <summary>
        /// Asynchronous task
        /// </summary>
        /// <returns>Whole ReportInfo</returns>
        Task<ReportDataResult> GetReportsInfo();
    }
}
