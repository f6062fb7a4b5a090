namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// One connection check of the report, as the six comma-separated fields of its "HTTP" entry:
    /// server, host, port, HTTP status, time in ms and result.
    /// </summary>
    public class ConnectionTestResultInfo
    {
        public string Server { get; private set; }
        public string Host { get; private set; }
        public string Port { get; private set; }
        public string Status { get; private set; }
        public string Time { get; private set; }
        public string Result { get; private set; }

        public ConnectionTestResultInfo(string server, string host, string port, string status, string time, string result)
        {
            Server = server;
            Host = host;
            Port = port;
            Status = status;
            Time = time;
            Result = result;
        }
    }
}
