using System;
using System.Runtime.Serialization;

using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Client.DataAccess
{
    /// <summary>
    /// Colours are kept as hex text of their ARGB value, as in <see cref="SeriesState"/>.
    /// </summary>
    [Serializable, DataContract]
    public sealed class ChartToolPropertiesState
    {
        [DataMember]
        public Guid? ChartSectionId { get; set; }
        [DataMember]
        public String Label { get; set; }
        [DataMember]
        public Boolean IsLocked { get; set; }
        [DataMember]
        public String Color { get; set; }
        [DataMember]
        public LineDashStyle DashStyle { get; set; }
        [DataMember]
        public Int32 Width { get; set; }
        [DataMember]
        public String ExtColor { get; set; }
        [DataMember]
        public LineDashStyle ExtDashStyle { get; set; }
        [DataMember]
        public Int32 ExtWidth { get; set; }
        [DataMember]
        public String Font { get; set; }
        [DataMember]
        public Int32 FontSize { get; set; }
        [DataMember]
        public TextStyle Style { get; set; }
    }
}
