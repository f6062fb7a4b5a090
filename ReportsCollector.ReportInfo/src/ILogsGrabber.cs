using System.Threading.Tasks;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Interface of logs grabber
    /// </summary>
    public interface ILogsGrabber
    {
      /// <summary>
      /// Copy logs to path
      /// </summary>
      /// <returns>Completed task with result</returns>
        Task CopyLogs();
    }
}
