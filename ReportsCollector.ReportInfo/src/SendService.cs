/*
 * Talks to the report server over HTTP: it checks the server's TLS certificate chain, sends report
 * metadata, a zip checksum and the zip bytes, or uploads a file with progress events. Both Send
 * overloads first call Certificate() and hash the ExecutedTime header of that answer, then pass
 * the hash to every later API call. The zip path runs in a fixed order, metadata then checksum
 * then file, and stops at the first step that does not answer OK with a true Result. A
 * NotAcceptable answer to the metadata call is kept in StatusCode and UnblockTimeExpiring until
 * the next such answer. Any exception inside a send or upload is caught and returned as false.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using NLog;
using ReportsCollector.ReportInfo.ApiClient;
using ReportsCollector.ReportInfo.MD5HashService;
using RestSharp;
namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// The base address comes from the SendReportLoader app setting, with a built-in fallback, and
    /// must end in a slash because relative API paths are appended to it, e.g. base +
    /// "api/v1/report/certificate".
    /// </summary>
    public class SendService
    {    
        /// <summary>
        /// ReportInfo sending service
        /// </summary>
        /// Upload file address host
        private readonly string _uploadFileAddress = ConfigurationManager.AppSettings["SendReportLoader"] ?? "https://sr.melvavia.example/";
        /// Header name of the executed time
        private const string HeaderExecutedName = "ExecutedTime"; 
        /// Http status code
        public HttpStatusCode StatusCode { get; private set; }
        /// Unblock time for user who was blocked
        public DateTime UnblockTimeExpiring { get; private set; }
        /// <summary>
        /// Check by sending post request for valid ssl certificate
        /// </summary>
        /// <returns>Certificate is valid or not</returns>
        public bool CheckSslCertificate()
        {
            var sslUri = _uploadFileAddress + "api/v1/report/certificate";
            var urlAddress = new Uri(sslUri);

            var request = (HttpWebRequest)WebRequest.Create(urlAddress);
            // GetResponse throws on error statuses or connection failures, and nothing here
            // catches them, so callers get the exception rather than false.
            var response = (HttpWebResponse)request.GetResponse();
            response.Close();
          
            // The certificate is read from the service point after the response is closed; it is
            // the one the server presented on that connection, or null if none was recorded.
            var certificate = request.ServicePoint.Certificate;
            if (certificate == null) return false;

            X509Certificate2 certificate2 = new X509Certificate2(certificate);
            // Revocation is checked online for every certificate in the chain, not only the
            // server's own, so validation needs network access to revocation data.
            var chain = new X509Chain()
            {
                ChainPolicy =
                  {
                      RevocationMode = X509RevocationMode.Online,
                      RevocationFlag = X509RevocationFlag.EntireChain
                  }
            };

            // Build returns false when the chain cannot be completed or any certificate fails,
            // including a revoked one.
            return chain.Build(certificate2);
        }
        /// <summary>
        /// Sending report metadata and file
        /// </summary>
        /// <param name="report">Report metadata</param>
        /// <param name="file">Array of byte</param>
        /// <param name="fileName">File name</param>
        /// <param name="outputPath">Local output path</param>
        /// <returns>Is send by all card or not</returns>
        public async Task<bool> Send(ReportDto report, byte[] file, string fileName, string outputPath)
        {
            try
            {
                var certificateHash = "";
                var sendReportApiclient = new SendReportLoaderApiClient();
                var responseCertificate = await sendReportApiclient.Certificate();

                // If the certificate call does not answer OK, the hash keeps its initial value and
                // the metadata call still goes ahead.
                if (responseCertificate.StatusCode == HttpStatusCode.OK)
                {
                    var responseHeader = responseCertificate.Headers.FirstOrDefault(h => h.Name == HeaderExecutedName);

                    if (responseHeader == null)
                    {
                        // An OK answer without the ExecutedTime header stops the whole send.
                        return false;
                    }

                    certificateHash = Md5HashService.CreateMd5Hash(responseHeader.Value.ToString());
                }

                //Sending ReportInfo metadata
                var responseMetadata = await sendReportApiclient.SendReport(report, false, certificateHash);
                // The metadata is sent with fromBugReport set to false, and each stage needs both
                // an OK status and a true Result before the next one runs.
                if (responseMetadata.StatusCode == HttpStatusCode.OK && responseMetadata.Result)
                {
                    // ReSharper disable once PossibleNullReferenceException
                    var crc = Md5HashService.GetZipFileCrc(file);
                    // The checksum of the exact bytes to be uploaded is sent before the file; this
                    // call blocks on .Result instead of awaiting.
                    var sendCrcResult = sendReportApiclient.SendZipCrc(crc, certificateHash).Result;

                    if (sendCrcResult.StatusCode == HttpStatusCode.OK && sendCrcResult.Result)
                    {
                        // The file is tied to the metadata by report.Id, and the upload's Result
                        // becomes the method's result.
                        var uploadResponse = await sendReportApiclient.UploadFile(file, fileName, report.Id, certificateHash);
                        return uploadResponse.Result;
                    }
                }

                // Reached after any failed stage, but only a NotAcceptable metadata answer is
                // recorded; a failed checksum or upload leaves StatusCode as it was.
                if (responseMetadata.StatusCode == HttpStatusCode.NotAcceptable)
                {
                    this.StatusCode = responseMetadata.StatusCode;
                    this.UnblockTimeExpiring = responseMetadata.UnblockTimeExpiring.ToUniversalTime();
                }

                return false;
            }
            catch (Exception)
            {
                // Any exception, from the network or the API client, becomes false and leaves
                // StatusCode and UnblockTimeExpiring unchanged.
                return false;
            }
        }
        /// <summary>
        /// Overload method for sending report
        /// </summary>
        /// <param name="report">Report</param>
        /// <param name="fromBugReport">Is report created by from bug report or not</param>
        /// <returns>Is  sending by all card</returns>
        public async Task<bool> Send(ReportDto report, bool fromBugReport)
        {
            try
            {
                var client = new SendReportLoaderApiClient();

                var certificateHash = "";

                var responseCertificate = await client.Certificate();

                if (responseCertificate.StatusCode == HttpStatusCode.OK)
                {
                    var responseHeader = responseCertificate.Headers.Where(h => h.Name == HeaderExecutedName).FirstOrDefault();

                    if (responseHeader == null)
                    {
                        return false;
                    }

                    certificateHash = Md5HashService.CreateMd5Hash(responseHeader.Value.ToString());
                }

                //Sending ReportInfo metadata
                var response = await client.SendReport(report, fromBugReport, certificateHash);

                // Unlike the zip overload, response.Result is returned whatever the status code;
                // NotAcceptable only adds the recorded block state.
                if (response.StatusCode == HttpStatusCode.NotAcceptable){

                    StatusCode = response.StatusCode;
                    UnblockTimeExpiring = response.UnblockTimeExpiring.ToUniversalTime();
                }

                return response.Result;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Sending zip file and upload to server
        /// </summary>
        /// <param name="filepath">File address</param>
        /// <returns>Is uploading by all card or not</returns>
        public async Task<bool> UploadFile(string filepath)
        {
            try
            {
                var webClient = new WebClient();
                webClient.UploadProgressChanged += WebClientUploadProgressChanged;
                // Uploads to the base address itself rather than an API path, and progress events
                // reach ProgressChanged while the await is pending.
                await webClient.UploadFileTaskAsync(_uploadFileAddress, filepath);
                // The handler is removed only after a successful upload; an exception jumps
                // straight to the catch.
                webClient.UploadProgressChanged -= WebClientUploadProgressChanged;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        //Upload progress changed event handler
        void WebClientUploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            // Only the percentage, 0 to 100, is passed on to subscribers.
            OnProgressChanged(e.ProgressPercentage);
        }
        //Upload progress changed 
        public event EventHandler<int> ProgressChanged;
        //OnProgressChanged event
        void OnProgressChanged(int progressValue)
        {
            // Copying the delegate first means a subscriber removed on another thread between the
            // null check and the call cannot cause a null reference.
            var handler = ProgressChanged;
            if (handler != null)
                handler(this, progressValue);  
        }

    }
}
