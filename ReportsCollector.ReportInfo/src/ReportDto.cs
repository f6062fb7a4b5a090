using System;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Report metadata sent to the upload site ahead of the archive.
    /// </summary>
    public class ReportDto
    {
        public Guid Id { get; set; }
        public DateTime Date { get; set; }
        public string UserText { get; set; }
        public string FeedBackText { get; set; }
        public string UserId { get; set; }
        public string Locale { get; set; }
        public string ClientTime { get; set; }
        public string ClientIp { get; set; }
        public string NetworkMask { get; set; }
        public string DefaultGateaway { get; set; }
        public string AccountId { get; set; }
        public string ClientVersion { get; set; }
        public string DeviceType { get; set; }
        public string Hresult { get; set; }
        public string DateInstall { get; set; }
        public string PromarketPlaceWorks { get; set; }
        public string Os { get; set; }
        public string AntivirusName { get; set; }
        public string AntivirusVersion { get; set; }
        public string IsFirevWallOn { get; set; }
        public string Network { get; set; }
    }
}
