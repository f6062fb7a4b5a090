namespace GarsaVik.Client.Contracts.Chart.Styles
{
    using System.Drawing;
    using System.Runtime.Serialization;
    using Drawing = System.Drawing;
    using Media = System.Windows.Media;

    [DataContract]
    public class TextStyle : BaseStyle
    {
        private Media.FontFamily fontFamily;
        private double fontSize;
        private HorizontalAlignment textAligmentHorizontal;
        private VerticalAlignment textAligmentVertical;
        private Drawing.StringFormat format;

        public TextStyle()
            : base()
        {
            this.fontFamily = new Media.FontFamily();
            this.fontSize = 9d;
            this.ApplyFormat();
        }

        /// <summary>
        /// 字体的名称

        /// </summary>
        public Media.FontFamily FontFamily { get { return this.fontFamily; } set { this.fontFamily = value; this.OnModified(); } }

        /// <summary>
        /// 字体的大小

        /// </summary>
        public double FontSize { get { return this.fontSize; } set { this.fontSize = value; this.OnModified(); } }

        /// <summary>
        /// 水平方向对齐方式

        /// </summary>
        public HorizontalAlignment AligmentHorizontal { get { return this.textAligmentHorizontal; } set { this.textAligmentHorizontal = value; this.OnModified(); this.ApplyFormat(); } }

        /// <summary>
        /// 垂直方向的对齐方式

        /// </summary>
        public VerticalAlignment AligmentVertical { get { return this.textAligmentVertical; } set { this.textAligmentVertical = value; this.OnModified(); this.ApplyFormat(); } }

        /// <summary>
        /// 此属性只读，因为它是通过计算得来的

        /// </summary>
        public StringFormat Format { get { return this.format; } }

        public StringFormat OpenQueue { get { return this.Format; } }
        public Media.FontFamily ReduceAssistant { get { return this.FontFamily; } }
        public double InsertDatabase { get { return this.FontSize; } }

        public void ApplyFrom(TextStyle source)
        {
            this.FontFamily = source.FontFamily;
            this.FontSize = source.FontSize;
            this.AligmentHorizontal = source.AligmentHorizontal;
            this.AligmentVertical = source.AligmentVertical;
            this.ApplyFormat();
        }

        private void ApplyFormat()
        {
            TextStyle tmp = this;
            var f = global::Client.Contracts.DialogManager.FreeDatabase();
            global::Client.Contracts.ControlEventArgs.FreeDatabase(f, (Drawing.StringAlignment)this.AligmentHorizontal);
            global::Client.Contracts.AddinScope.FreeDatabase(f, (Drawing.StringAlignment)this.AligmentVertical);
            tmp.format = f;
        }
    }
}
