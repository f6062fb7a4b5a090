using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// What one report source gathered, written to the archive as a DataContract file.
    /// </summary>
    [DataContract]
    public class ReportDataResult
    {
        [DataMember]
        public string ReportName { get; set; }

        [DataMember]
        public List<ReportData> Result { get; set; }
    }
}
