/*
 * Packages report data and logs into a zip file in a temporary folder and sends it through
 * SendService, or sends a report without a file. In both cases sending happens only after
 * SendService's SSL certificate check passes. PrepareAndSend needs the constructor that takes the
 * serializer, zipper and logs grabber, since it calls all three. The parameterless constructor
 * sets only SendService, so it suits Send alone. The zip step packs the folder at _path and writes
 * the archive inside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using NLog;

namespace ReportsCollector.ReportInfo
{
    public class ReportSender: IReportSender
    {
        #region Privatein

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The temp folder path plus a backslash and FolderName; FolderName is a const, so using it
        /// before its declaration is allowed.
        /// </summary>
        private readonly string _path = Path.GetTempPath() + string.Format(@"\{0}", FolderName);
        private const string ZipExtension = ".zip";

        #endregion

        #region Sevice

        public ISerializer Serializer { get; private set; }

        public IZipper Zip { get; private set; }

        public IReportSenderProcessor RepSenderProcessor { get; private set; }

        public ILogsGrabber LogsGrab { get; private set; }

        public SendService SendService { get; private set; }

        #endregion

        public ReportSender(ISerializer serializer, IZipper zipper,  IReportSenderProcessor reportSenderProcessor, ILogsGrabber logsGrabber)
        {
            try
            {
                SendService=new SendService();
                Serializer = serializer;

                Zip = zipper;

                RepSenderProcessor = reportSenderProcessor;

                LogsGrab = logsGrabber;

                // An existing folder is removed via TempFolderManager before any new data is
                // written; only InvalidOperationException is caught, so other exceptions escape
                // the constructor.
                if (Directory.Exists(_path))
                {
                    TempFolderManager.RemoveTempFolder();
                }
            }
            catch (InvalidOperationException e)
            {
                Log.ErrorException("ReportSender ReportSender() " + e.Data, e);
            }
        }

        public ReportSender()
        {
            SendService = new SendService();
        }

        public async Task<bool> PrepareAndSend(IList<ReportDataResult> dataresult, ReportDto report)
        {
            try
            {
                // For a report with Id 42 this gives \42.zip, and the archive path becomes the
                // temp folder path followed by that name.
                var nameFile = string.Format(@"\{0}{1}", report.Id, ZipExtension);
                var sourceZipFile = _path + nameFile;
                // Logs are copied and every result is serialized before the zip is created and
                // read back into memory.
                await LogsGrab.CopyLogs();
                
                foreach (var rep in dataresult)
                {
                    Serializer.Serialize(rep);
                }

                Zip.CreateZip(_path, sourceZipFile);
                var readAllBytes = File.ReadAllBytes(sourceZipFile);
                // The certificate check runs on a thread pool task; if it returns false, nothing
                // is sent and the method returns false.
                Task<bool> task =  Task.Factory.StartNew
                    (() => CheckSslCertificate());
                var result = await task;
                if (result)
                {
                    bool send = await SendService.Send(report, readAllBytes, nameFile, sourceZipFile);
                    return send;
                }
                return false;
            }
            catch (InvalidOperationException e)
            {
                // Only InvalidOperationException is logged and turned into false; other exceptions
                // fault the returned task.
                Log.ErrorException("ReportSender ReportSender() " + e.Data, e);
            }
            return false;
        }

        public async Task<bool> Send(IList<ReportDataResult> dataresult, ReportDto report, bool bugreport = true)
        {
            try
            {
                Task<bool> taskCert = Task.Factory.StartNew(() => CheckSslCertificates());
                var result = await taskCert;
                if (result)
                {
                    // Unlike PrepareAndSend, this sends the report and the bugreport flag without
                    // building or attaching a zip.
                    var send = await SendService.Send(report, bugreport);
                    return send;
                }
                return false;
            }

            catch (InvalidOperationException e)
            {
                Log.ErrorException("ReportSender ReportSender() " + e.Data, e);
            }
            return false;
        }

        /// <summary>
        /// Both certificate helpers delegate to the same SendService.CheckSslCertificate call.
        /// </summary>
        private bool CheckSslCertificates()
        {
            return SendService.CheckSslCertificate();
        }

        private const string FolderName = "melvaViaTemp";
        private bool CheckSslCertificate()
        {
            return SendService.CheckSslCertificate();
        }
    }
}
