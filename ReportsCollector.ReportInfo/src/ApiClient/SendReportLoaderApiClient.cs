using System;
using System.Configuration;
using System.Globalization;
using System.Threading.Tasks;
using RestSharp;

namespace ReportsCollector.ReportInfo.ApiClient
{
    /// <summary>
    /// REST client of the report upload site, whose address is the SendReportLoader setting.
    /// Every call after Certificate carries the certificate hash as a header.
    /// </summary>
    public class SendReportLoaderApiClient
    {
        private const string CertificateHashHeader = "CertificateHash";

        /// <summary>The upload site's address: the SendReportLoader setting, read anew each time.</summary>
        internal static string SiteAddress
        {
            get { return ConfigurationManager.AppSettings["SendReportLoader"] ?? "https://sr.melvavia.example/"; }
        }

        private readonly RestClient _client = new RestClient(SiteAddress);

        public Task<IRestResponse> Certificate()
        {
            return _client.ExecuteAsync(new RestRequest("api/v1/report/certificate", Method.GET));
        }

        public Task<SendReportLoaderResponse> SendReport(ReportDto report, bool fromBugReport, string certificateHash)
        {
            var request = CreateRequest("api/v1/report", certificateHash);
            request.AddQueryParameter("fromBugReport", fromBugReport.ToString());
            request.AddJsonBody(report);
            return Execute(request);
        }

        public Task<SendReportLoaderResponse> SendZipCrc(string crc, string certificateHash)
        {
            var request = CreateRequest("api/v1/report/crc", certificateHash);
            request.AddJsonBody(crc);
            return Execute(request);
        }

        public Task<SendReportLoaderResponse> UploadFile(byte[] file, string fileName, Guid reportId, string certificateHash)
        {
            var request = CreateRequest("api/v1/report/upload", certificateHash);
            request.AddQueryParameter("id", reportId.ToString());
            request.AddFile("file", file, fileName);
            return Execute(request);
        }

        private static RestRequest CreateRequest(string resource, string certificateHash)
        {
            var request = new RestRequest(resource, Method.POST);
            request.AddHeader(CertificateHashHeader, certificateHash);
            return request;
        }

        /// <summary>
        /// The body is the server's verdict (true/false), or on NotAcceptable the unblock time.
        /// It is read off the caller's thread, which SendService blocks while the checksum goes out.
        /// </summary>
        private async Task<SendReportLoaderResponse> Execute(RestRequest request)
        {
            var response = await _client.ExecuteAsync(request).ConfigureAwait(false);
            var content = (response.Content ?? string.Empty).Trim('"');
            bool result;
            DateTime unblockTime;
            bool.TryParse(content, out result);
            DateTime.TryParse(content, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out unblockTime);
            return new SendReportLoaderResponse { StatusCode = response.StatusCode, Result = result, UnblockTimeExpiring = unblockTime };
        }
    }
}
