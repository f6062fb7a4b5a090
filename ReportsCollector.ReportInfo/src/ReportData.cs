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

        /// <summary>
        /// Every entry but a connection check ("HTTP"), which the report shows in its own table.
        /// </summary>
        public bool IsError
        {
            get { return Name != "HTTP"; }
        }
    }
}
