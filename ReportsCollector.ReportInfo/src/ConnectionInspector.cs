using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// HTTP check of the report upload site (the SendReportLoader setting). The entry holds six
    /// comma-separated fields: server, host, port, HTTP status, time in ms, "OK" or "Not OK".
    /// </summary>
    public class ConnectionInspector : ReportInfoBase
    {
        protected override void Collect(List<ReportData> result)
        {
            var address = new Uri(ApiClient.SendReportLoaderApiClient.SiteAddress);
            var watch = Stopwatch.StartNew();
            var status = 0;
            var state = "Not OK";
            try
            {
                using (var response = (HttpWebResponse)WebRequest.Create(address).GetResponse())
                {
                    status = (int)response.StatusCode;
                    state = "OK";
                }
            }
            catch (WebException e)
            {
                var response = e.Response as HttpWebResponse;
                status = response == null ? 0 : (int)response.StatusCode;
            }
            Add(result, "HTTP", string.Join(",", "SendReportLoader", address.Host, address.Port, status, watch.ElapsedMilliseconds, state));
        }
    }
}
