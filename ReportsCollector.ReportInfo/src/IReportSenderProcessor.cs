namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Processing the sending an error report
    /// </summary>
    public interface IReportSenderProcessor
    {
        /// <summary>
        /// Handling the method to send the error report to the server
        /// </summary>
        /// <param name="pathToZip">How to archive in order for the data to send</param>
        /// <param name="userText">Error that the user sends</param>
        void SendReport(string pathToZip, string userText);
    }
}
