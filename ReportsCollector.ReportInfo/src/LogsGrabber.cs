using System;
using System.IO;
using System.Threading.Tasks;
using NLog;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Copies the files of a log folder into the temporary folder that is zipped.
    /// </summary>
    public class LogsGrabber : ILogsGrabber
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private readonly string _logsFolder;

        public LogsGrabber(string logsFolder)
        {
            _logsFolder = logsFolder;
        }

        public Task CopyLogs()
        {
            return Task.Run(() =>
            {
                try
                {
                    TempFolderManager.CreateTempFolder();
                    foreach (var file in Directory.GetFiles(_logsFolder))
                    {
                        File.Copy(file, Path.Combine(TempFolderManager.Path, Path.GetFileName(file)), true);
                    }
                }
                catch (Exception e)
                {
                    Log.ErrorException("LogsGrabber CopyLogs()" + e.Data, e);
                }
            });
        }
    }
}
