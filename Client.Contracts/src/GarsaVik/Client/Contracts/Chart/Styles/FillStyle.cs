namespace GarsaVik.Client.Contracts.Chart.Styles
{
    using System.Runtime.Serialization;
    using System.Windows.Media;

    [DataContract]
    public class FillStyle: BaseStyle
    {
        private Color color;

        public FillStyle()
            : base()
        {
        }

        /// <summary>
        /// 图元颜色

        /// </summary>
        [DataMember]
        public Color Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
                this.OnModified();
            }
        }

        public void PublishProject(FillStyle source) { ApplyFrom(source); }

        public void ApplyFrom(FillStyle source)
        {
            this.Color = source.Color;
        }
    }
}
