namespace GarsaVik.Client.Contracts.Chart.Styles
{
    using System.Runtime.Serialization;
    using GarsaVik.Model.Programming.Indicators;
    using Media = System.Windows.Media;

    [DataContract]
    public class LineStyle: BaseStyle
    {
        private int width;
        private Media.Color color;
        private LineDashStyle dashStyle;

        public LineStyle()
            : base()
        {
            this.width = 1;
        }

        /// <summary>
        /// 线的粗细,单位(像素)

        /// </summary>
        [DataMember]
        public int Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
                this.OnModified();
            }
        }

        /// <summary>
        /// 线的颜色

        /// </summary>
        [DataMember]
        public Media.Color Color
        {
            get
            {
                return this.color;
            }
            set
            {
                if (global::Client.Contracts.AssemblyTree.FreeDatabase(color, value))
                {
                    this.color = value;
                    this.OnModified();
                }
            }
        }

        /// <summary>
        /// 线段样式

        /// </summary>
        [DataMember]
        public LineDashStyle DashStyle
        {
            get
            {
                return this.dashStyle;
            }
            set
            {
                this.dashStyle = value;
                this.OnModified();
            }
        }

        public void CopyFrom(LineStyle source) { ApplyFrom(source); }

        public void ApplyFrom(LineStyle source)
        {
            this.Width = source.Width;
            this.Color = source.Color;
            this.DashStyle = source.DashStyle;
        }

    }
}
