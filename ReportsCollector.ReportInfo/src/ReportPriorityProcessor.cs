/*
 * Flattens report results into one list of name and value pairs. The pairs are ordered by a fixed
 * priority list of report names rather than by the order the results arrive in.
 */
using System;
using System.Collections.Generic;
using NLog;

namespace ReportsCollector.ReportInfo
{
    public class ReportPriorityProcessor : IReportPriority
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Priority order of report names; results whose ReportName matches none of these entries
        /// are dropped from the output.
        /// </summary>
        private readonly List<string> _list = new List<string>
        {
           "NetworkReportInfo",
           "Diagnostics",
           "GarsavikReportInfo",
           "DefendersReportInfo",
           "ConnectionInspector"
        };

        public List<ReportData> SortReportsData(IList<ReportDataResult> reports)
        {
            var list = new List<ReportData>();
            ReportData reportData;
            // For each name, every matching report is copied in input order, so two results with
            // the same name both appear; for example, input reports named Diagnostics then
            // NetworkReportInfo yield the NetworkReportInfo pairs first.
            foreach (var iSearch in _list)
            {
                try
                {
                    foreach (ReportDataResult report in reports)
                    {
                        if (report.ReportName == iSearch)
                        {
                            foreach (ReportData reportDataResult in report.Result)
                            {
                                // Copies Name and Value into a new ReportData instead of adding
                                // the source object.
                                reportData = new ReportData
                                {
                                    Name = reportDataResult.Name,

                                    Value = reportDataResult.Value
                                };
                                list.Add(reportData);
                            }
                        }
                    }
                }
                catch (InvalidOperationException e)
                {
                    // An InvalidOperationException only ends the search for the current name;
                    // pairs already added stay in the list and the next name is still searched.
                    Log.ErrorException("The list not such a parametr " + e.Data, e);
                }
            }
            return list;
        }
    }
}
