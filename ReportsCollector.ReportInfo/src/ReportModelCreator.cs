/*
 * Gathers the results of every report source the factory creates: it starts each source's
 * GetReportsInfo task and collects the finished ReportDataResult values in factory order.
 * PrepareReports does the blocking wait inside a separate task so the caller can await it.
 * PrepareReports1 blocks the calling thread instead. Both methods log and return null if creating,
 * running or awaiting any source throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using NLog;

namespace ReportsCollector.ReportInfo
{
    public class ReportModelCreator : IReportCreator
    {
        #region Privatein

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private readonly IReportsFactory _reportsFactory;

        #endregion


        public ReportModelCreator(IReportsFactory rf)
        {
            _reportsFactory = rf;
        }

        public async Task<IList<ReportDataResult>> PrepareReports()
        {
            try
            {
                var reportsFactoryList = _reportsFactory.CreateReports();
                var taskList = new List<Task<ReportDataResult>>();
                var result1 = new List<ReportDataResult>();

                // The task is created cold and only runs after Start below, so Task.WaitAll inside
                // it blocks a thread pool thread rather than the awaiting caller.
                var x = new Task<IList<ReportDataResult>>(() =>
                {
                    foreach (var reportsInfo in reportsFactoryList)
                    {
                        var task = reportsInfo.GetReportsInfo();
                        taskList.Add(task);
                    }

                    // If any source task faults, WaitAll throws an AggregateException, which
                    // surfaces through await x and is logged by the catch, so one failed source
                    // makes the whole call return null.
                    Task.WaitAll(taskList.ToArray());

                    // Results are read in the same order as the factory list, not in completion
                    // order; every task has already finished here, so Result does not block.
                    foreach (Task<ReportDataResult> report in taskList)
                    {
                        result1.Add(report.Result);
                    }
                    return result1;
                });
                x.Start();
                return await x;
            }
            catch (Exception e)
            {
                Log.ErrorException("ReportModelCreator PrepareReports()" + e.Data, e);
            }
            return null;
        }

        public IList<ReportDataResult> PrepareReports1()
        {
            try
            {
                // Pauses in an attached debugger; without a debugger this step is skipped.
                if (Debugger.IsAttached)
                    Debugger.Break();
                var reportsFactoryList = _reportsFactory.CreateReports();
                var taskList = new List<Task<ReportDataResult>>();
                var result = new List<ReportDataResult>();
                foreach (var reportsInfo in reportsFactoryList)
                {
                    var task = reportsInfo.GetReportsInfo();
                    taskList.Add(task);
                }

                // Each Result blocks until that task finishes, so the loop waits on sources one at
                // a time in factory order; a faulted task throws AggregateException here and the
                // method returns null.
                foreach (Task<ReportDataResult> t in taskList)
                {
                    result.Add(t.Result);
                }
                return result;
            }
            catch (Exception e)
            {
                Log.ErrorException("ReportModelCreator PrepareReports()" + e.Data, e);
            }
            return null;
        }

    }
}
