/*
 * Legacy appearance record for one series. It stores colour as a WPF Color struct, and its style
 * uses this namespace's SeriesStyle enum, which has FractalsTop and FractalsBottom members. It has
 * no Key or PixelShift: the mapper derives PixelShift from the style and fills Key later in
 * AssignSeriesKeys.
 */
using System.Runtime.Serialization;
using System.Windows.Media;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Client.DataLayer.Infrastructure.Dapper.Mappers
{
    [DataContract]
    public sealed class SeriesState
    {
        private string name;
        private int width;
        /// <summary>
        /// Converted to the current colour form through Common.ToUint and Common.FromUint.
        /// </summary>
        private System.Windows.Media.Color color;
        /// <summary>
        /// Resolves to this namespace's SeriesStyle ahead of the imported one, matching the
        /// mapper's comparisons with Mappers.SeriesStyle. Other values map to the current enum by
        /// member name.
        /// </summary>
        private SeriesStyle style;
        private GarsaVik.Model.Programming.Indicators.LineDashStyle dashStyle;
        private GarsaVik.Model.Programming.Indicators.CharCode charCode;

        [DataMember]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [DataMember]
        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        [DataMember]
        public System.Windows.Media.Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        [DataMember]
        public SeriesStyle Style
        {
            get { return this.style; }
            set { this.style = value; }
        }

        [DataMember]
        public GarsaVik.Model.Programming.Indicators.LineDashStyle DashStyle
        {
            get { return this.dashStyle; }
            set { this.dashStyle = value; }
        }

        [DataMember]
        public GarsaVik.Model.Programming.Indicators.CharCode CharCode
        {
            get { return this.charCode; }
            set { this.charCode = value; }
        }
    }
}
