/*
 * Declares one asynchronous call that produces the full list of report results together.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ReportsCollector.ReportInfo
{
    public interface IReportCreator
    {
        /// <summary>
        /// All-together
        /// </summary>
        Task<IList<ReportDataResult>> PrepareReports();
        
    }
}
