using System;
using System.Runtime.Serialization;

using GarsaVik.Model.Programming.Chart;

namespace GarsaVik.Model.Client.DataAccess
{
    [Serializable, DataContract]
    public sealed class ChartToolState
    {
        [DataMember]
        public ToolType Type { get; set; }
        [DataMember]
        public ChartPoint[] Points { get; set; }
        [DataMember]
        public System.Windows.Point[] ClientPoints { get; set; }
        [DataMember]
        public String Text { get; set; }
        [DataMember]
        public ChartToolPropertiesState Properties { get; set; }
    }
}
