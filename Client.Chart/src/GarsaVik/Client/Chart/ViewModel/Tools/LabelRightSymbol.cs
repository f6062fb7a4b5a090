namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using global::Client.Contracts;

    using GarsaVik.Client.Chart.ViewModel.Tools.Symbols;
    using GarsaVik.Client.Chart.ViewModel.Tools.Symbols.Primitives;
    using GarsaVik.Client.Contracts;
    using GarsaVik.Client.LayoutControls.Tools;
    using GarsaVik.Client.ViewModel;
    using GarsaVik.Common;
    using GarsaVik.Model.Client.Chart;
    using GarsaVik.Model.Programming.Chart;

    using Brushes = System.Windows.Media.Brushes;
    using Cursor = System.Windows.Input.Cursor;
    using DashStyle = System.Drawing.Drawing2D.DashStyle;
    using FontStyle = System.Drawing.FontStyle;
    using Pen = System.Drawing.Pen;

    /// <summary>
    ///     Инструмент Метка
    /// </summary>
    public class LabelRightSymbol : LabelLeftSymbol
    {
        #region Fields

        /// <summary>
        ///     Смещение точки относительно вершины.
        /// </summary>
        private readonly System.Windows.Point textOffset = new System.Windows.Point(6, 4.5);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Конструктор. Создает новый экземпляр объекта.
        /// </summary>
        public LabelRightSymbol()
            : base(ToolType.LabelRight)
        {
        }

        /// <summary>
        ///     Инициализирует новый экземпляр класса.
        /// </summary>
        public LabelRightSymbol(IChartTool tool)
            : base(tool)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Возвращает точку смещения относительно вершины текста.
        /// </summary>
        protected override System.Windows.Point TextOffsetPoint
        {
            // This fixed offset ignores the measured sizes, so the text always starts 6 pixels
            // right of the anchor.
            get
            {
                // The setter below is intentionally empty, so assignments from ReplacePane in the
                // base class have no effect and this offset stays in place.
                return this.textOffset;
            }

            // ReSharper disable once ValueParameterNotUsed
            set
            {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Метод для расчета формата символа.
        /// </summary>
        protected override Geometry SearchProject()
        {
            var drawing = new GeometryGroup();
            var gc = drawing.Children;
            // This is the mirrored shape, with the arrow point on the left and the body extending
            // to the right. Its width is the measured symbolWidth.
            var pathData = string.Concat(
                "-0,100l10,-11,30r", 
                this.symbolWidth, 
                ",12r-10,-11l", 
                this.symbolWidth * -1, 
                "z");
            gc.Add(Geometry.Parse(pathData));
            drawing.Freeze();
            return drawing;
        }

        /// <summary>
        ///     The get label offset.
        /// </summary>
        /// <param name="bmp">
        ///     The bmp.
        /// </param>
        /// <param name="referencePoint">
        ///     The reference point.
        /// </param>
        /// <returns>
        ///     The <see cref="PointSegment" />.
        /// </returns>
        protected override PointSegment UnregisterMenu(Bitmap bmp, System.Windows.Point referencePoint)
        {
            // The bitmap's left edge sits at the reference point, vertically centred, so the label
            // extends to the right of the price point.
            return new PointSegment(referencePoint, new System.Windows.Point(0, bmp.Height / -2.0));
        }

        /// <summary>
        ///     The join cursor.
        /// </summary>
        /// <returns>
        ///     The <see cref="Cursor" />.
        /// </returns>
        protected override System.Windows.Forms.Cursor JoinCommand()
        {
            this.Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.Symbols.LabelRight);
            return this.Win32Cursor.Cursor;
        }

        /// <summary>
        ///     The get mouse over index.
        /// </summary>
        /// <param name="parent">
        ///     The parent.
        /// </param>
        /// <param name="point">
        ///     The point.
        /// </param>
        /// <returns>
        ///     The <see cref="int" />.
        /// </returns>
        protected override int TestOutline(PathProvider parent, System.Windows.Point point)
        {
            // The box extends lockAvailable times childValues to the right of the anchor. It is
            // always divided by the view scale, unlike the base class, which divides only under
            // absolute positioning.
            var rightUp = new System.Windows.Point(
                this.Points[0].X + this.lockAvailable * this.childValues / parent.QuoteStub, 
                this.Points[0].Y + this.parentWrapper * this.childValues / parent.ListComponent / 2.0);
            double y2 = this.Points[0].Y - this.parentWrapper * this.childValues / parent.ListComponent / 2.0;

            // Проверяем, попала ли точка курсора в диапазон символа
            if ((point.X >= this.Points[0].X && point.X <= rightUp.X)
                || (point.X <= this.Points[0].X && point.X >= rightUp.X))
            {
                if ((point.Y >= y2 && point.Y <= rightUp.Y)
                    || (point.Y <= y2 && point.Y >= rightUp.Y))
                {
                    // 0 is the index of the only point and marks the label as grabbed for a move.
                    return 0;
                }
            }

            return -1;
        }

        #endregion
    }
}
