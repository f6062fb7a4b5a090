/*
 * Builds the list of report sources, returning fresh instances in a fixed order on every call.
 */
using System;
using System.Collections.Generic;
using NLog;

namespace ReportsCollector.ReportInfo
{
    public class ReportsFactory: IReportsFactory
    {
        #region Privatein

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        #endregion

        #region Public

        public List<IReportInfo> CreateReports()
        {
            var reportInfo = new List<IReportInfo>();
            // The sources are constructed outside the try block, so an exception from any
            // constructor reaches the caller instead of being logged.
            var diagnostics = new Diagnostics();
            var connectionInspector = new ConnectionInspector();
            var defendersReportInfo = new DefendersReportInfo();
            var garsavikReportInfo = new GarsavikReportInfo();
            var networkReportInfo = new NetworkReportInfo();

            try
            {
                // This add order is the order PrepareReports returns results in;
                // ReportPriorityProcessor later reorders them by name.
                reportInfo.Add(diagnostics);
                reportInfo.Add(connectionInspector);
                reportInfo.Add(defendersReportInfo);
                reportInfo.Add(garsavikReportInfo);
                reportInfo.Add(networkReportInfo);

            }
            catch (Exception e)
            {
                Log.ErrorException("ReportsFactory  CreateReports()" + e.Data, e);
            }
            return reportInfo;
        }
        #endregion

    }
}
