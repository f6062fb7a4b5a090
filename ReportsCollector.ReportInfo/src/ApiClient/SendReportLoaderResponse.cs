using System;
using System.Net;

namespace ReportsCollector.ReportInfo.ApiClient
{
    /// <summary>
    /// Answer of the upload site: the server's verdict, and on NotAcceptable until when the sender is blocked.
    /// </summary>
    public class SendReportLoaderResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public bool Result { get; set; }
        public DateTime UnblockTimeExpiring { get; set; }
    }
}
