using System.Runtime.Serialization;

namespace GarsaVik.Client.LayoutControls.Models.AdvancedGrid
{
    /// <summary>
    /// Saved sizes of an ExtendedGrid's columns and rows, in grid order.
    /// </summary>
    [DataContract]
    public sealed class GridLayout
    {
        [DataMember]
        public ColumnInfo[] Columns { get; set; }

        [DataMember]
        public RowInfo[] Rows { get; set; }
    }

    [DataContract]
    public sealed class ColumnInfo
    {
        [DataMember]
        public double MinWidth { get; set; }

        [DataMember]
        public GridLengthInfo Width { get; set; }

        [DataMember]
        public double MaxWidth { get; set; }
    }

    [DataContract]
    public sealed class RowInfo
    {
        [DataMember]
        public double MinHeight { get; set; }

        [DataMember]
        public GridLengthInfo Height { get; set; }

        [DataMember]
        public double MaxHeight { get; set; }
    }
}
