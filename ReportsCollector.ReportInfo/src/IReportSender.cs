using System.Collections.Generic;
using System.Threading.Tasks;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// ReportInfo sender interface
    /// </summary>
    public interface IReportSender
    {
        /// <summary>
        /// Preparing metadata and attach files, attach zip file to api request
        /// </summary>
        /// <param name="dataresult">List of all generated reports</param>
        /// <param name="report">Report meta data</param>
        /// <returns>If processing all successful - true</returns>
        Task<bool> PrepareAndSend(IList<ReportDataResult> dataresult, ReportDto report);
        /// <summary>
        /// Sending report on server
        /// </summary>
        /// <param name="dataresult">Data aboud any computer card </param>
        /// <param name="report">The dto object which pass after create ReportInfo window</param>
        /// <param name="bugreport">Sending form bug report or application report data</param>
        /// <returns>Awaitable operation with result</returns>
        Task<bool> Send(IList<ReportDataResult> dataresult, ReportDto report, bool bugreport = true);
    }
}
