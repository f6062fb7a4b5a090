using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// One named entry of a report; its values are shown joined with no separator.
    /// </summary>
    [DataContract]
    public class ReportData
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<string> Value { get; set; }
    }
}
