using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NLog;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Base of the report sources: a report is named after its class, and a source that fails
    /// gives the entries it gathered before the failure.
    /// </summary>
    public abstract class ReportInfoBase : IReportInfo
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public string ReportName
        {
            get { return GetType().Name; }
        }

        public Task<ReportDataResult> GetReportsInfo()
        {
            return Task.Run(() =>
            {
                var result = new List<ReportData>();
                try
                {
                    Collect(result);
                }
                catch (Exception e)
                {
                    Log.ErrorException(ReportName + " GetReportsInfo()" + e.Data, e);
                }
                return new ReportDataResult { ReportName = ReportName, Result = result };
            });
        }

        protected abstract void Collect(List<ReportData> result);

        protected static void Add(List<ReportData> result, string name, string value)
        {
            result.Add(new ReportData { Name = name, Value = new List<string> { value } });
        }
    }
}
