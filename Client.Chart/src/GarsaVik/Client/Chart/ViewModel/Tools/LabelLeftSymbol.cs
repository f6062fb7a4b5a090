namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using global::Client.Chart;
    using global::Client.Contracts;

    using GarsaVik.Client.Chart.ViewModel.Tools.Symbols;
    using GarsaVik.Client.Chart.ViewModel.Tools.Symbols.Primitives;
    using GarsaVik.Client.Contracts;
    using GarsaVik.Client.Contracts.Chart;
    using GarsaVik.Client.LayoutControls;
    using GarsaVik.Client.LayoutControls.Tools;
    using GarsaVik.Client.ViewModel;
    using GarsaVik.Common;
    using GarsaVik.Model.Client.Chart;
    using GarsaVik.Model.Client.MarketData;
    using GarsaVik.Model.Programming.Chart;

    using Brushes = System.Windows.Media.Brushes;
    using Cursor = System.Windows.Input.Cursor;
    using DashStyle = System.Drawing.Drawing2D.DashStyle;
    using FontStyle = System.Drawing.FontStyle;
    using Pen = System.Drawing.Pen;

    /// <summary>
    ///     Инструмент Метка
    /// </summary>
    public class LabelLeftSymbol : BaseSymbol
    {
        #region Constants

        /// <summary>
        ///     Название шрифта.
        /// </summary>
        private const string FontName = "Times New Roman";

        #endregion

        #region Fields

        /// <summary>
        /// Last view passed to ReplacePane; OnSymbolPropertyChanged uses it to rebuild the bitmap
        /// and skips the rebuild while it is still null.
        /// </summary>
        private IChartDrawingSurface lastView;

        /// <summary>
        /// Set when the text is edited in the property editor, so the next ReplacePane keeps the
        /// typed text and does not replace it with the formatted price. ReplacePane clears it after
        /// one pass.
        /// </summary>
        private bool textEdited;
        /// <summary>
        /// Records that a drag changed the point, so ExitQueue sends the final text once when the
        /// mouse is released and then clears the flag.
        /// </summary>
        private bool pointMoved;

        /// <summary>
        ///     Сохраненный период графика
        /// </summary>
        private Period period;

        /// <summary>
        ///     Высота элемента.
        /// </summary>
        protected int textHeight;

        /// <summary>
        ///     Ширина элемента.
        /// </summary>
        protected int symbolWidth;

        /// <summary>
        ///     Растояние по X от центра элемента до центра выбранной точки при предыдущем нажатии мыши.
        /// </summary>
        private double offsetX;

        /// <summary>
        ///     Растояние по Y от центра элемента до центра выбранной точки при предыдущем нажатии мыши.
        /// </summary>
        private double offsetY;

        /// <summary>
        ///     Размер знака после запятой в цене
        /// </summary>
        private int priceScale;

        /// <summary>
        ///     Шрифт для подписи
        /// </summary>
        private readonly Font labelFont;

        /// <summary>
        ///     Шрифт для подписи
        /// </summary>
        private readonly Typeface labelTypeface;

        /// <summary>
        ///     Формат целого числа.
        /// </summary>
        private readonly NumberFormatInfo integerFormat;

        /// <summary>
        ///     Формат значения с плавающей точкой.
        /// </summary>
        private readonly NumberFormatInfo decimalFormat;

        /// <summary>
        ///     Словарь для хранения позиций при различных таймфреймах.
        /// </summary>
        private readonly Dictionary<Period, double> positionsByPeriod;

        /// <summary>
        ///     Индекс выбранной точки текста
        /// </summary>
        private int selectedPricePoint;

        /// <summary>
        ///     X координата точки подписи
        /// </summary>
        private double previousPositionX;

        /// <summary>
        ///     Период всписок из инструмента состояние
        /// </summary>
        private Period periodPreviousValue;

        /// <summary>
        /// Ценовой формат.
        /// </summary>
        private string priceFormat;

        /// <summary>
        ///     Смещение точки.
        /// </summary>
        private System.Windows.Point textOffsetPoint;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Конструктор. Создает новый экземпляр объекта.
        /// </summary>
        public LabelLeftSymbol()
            : base(ToolType.Text)
        {
            // Starting values only. ReplacePane sets textHeight to the measured text height and
            // symbolWidth to that height plus 6 before the shape is used for hit testing.
            this.textHeight = -30;
            this.symbolWidth = 40;
            this.labelFont = new Font(FontName, 10, GraphicsUnit.Pixel);
            this.labelTypeface = new Typeface(FontName);
            // These are used as NumberFormatInfo decimal separators, not as format patterns.
            // OnSymbolPropertyChanged chooses between them when it parses typed text back into a
            // price.
            this.integerFormat = new NumberFormatInfo { NumberDecimalSeparator = "," };
            this.decimalFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };
            this.positionsByPeriod = new Dictionary<Period, double>();
        }

        /// <summary>
        ///     Инициализирует новый экземпляр класса.
        /// </summary>
        public LabelLeftSymbol(ToolType toolType)
            : base(toolType)
        {
            // Same initial state as the parameterless constructor. LabelRightSymbol passes its own
            // ToolType through this constructor.
            this.textHeight = -30;
            this.symbolWidth = 40;
            this.labelFont = new Font(FontName, 10, GraphicsUnit.Pixel);
            this.labelTypeface = new Typeface(FontName);
            this.integerFormat = new NumberFormatInfo { NumberDecimalSeparator = "," };
            this.decimalFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };
            this.positionsByPeriod = new Dictionary<Period, double>();
        }

        /// <summary>
        ///     Инициализирует новый экземпляр класса.
        /// </summary>
        public LabelLeftSymbol(IChartTool tool)
            : base(tool)
        {
            // Same initial state as the other constructors, for a label rebuilt from an existing
            // tool.
            this.textHeight = -30;
            this.symbolWidth = 40;
            this.labelFont = new Font(FontName, 10, GraphicsUnit.Pixel);
            this.labelTypeface = new Typeface(FontName);
            this.integerFormat = new NumberFormatInfo { NumberDecimalSeparator = "," };
            this.decimalFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };
            this.positionsByPeriod = new Dictionary<Period, double>();
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Индекс выбранной точки текста
        /// </summary>
        protected int SelectedSymbolPricePoint
        {
            get
            {
                return this.selectedPricePoint;
            }

            set
            {
                this.selectedPricePoint = value;
            }
        }

        /// <summary>
        ///     X координата точки подписи
        /// </summary>
        protected double PreviousPositionX
        {
            get
            {
                return this.previousPositionX;
            }

            private set
            {
                this.previousPositionX = value;
            }
        }

        /// <summary>
        ///     Период всписок из инструмента состояние
        /// </summary>
        protected Period PeriodPreviousValue
        {
            get
            {
                return this.periodPreviousValue;
            }

            private set
            {
                this.periodPreviousValue = value;
            }
        }

        /// <summary>
        ///     Словарь для хранения позиций при различных таймфреймах.
        /// </summary>
        protected Dictionary<Period, double> PreviousPriceSymbolPosition
        {
            get
            {
                return this.positionsByPeriod;
            }
        }

        /// <summary>
        ///     Задает или получает период данных.
        /// </summary>
        public override Period Period
        {
            get
            {
                return this.period;
            }

            set
            {
                // Сохраняем рассчитанную X координату точек подписи
                this.SavePreviousPosition(this.period);

                this.period = value;

                this.ApplyPeriodPosition();
            }
        }

        /// <summary>
        ///     Возвращает или задает текст символа.
        /// </summary>
        protected string PriceText
        {
            get
            {
                // Если строка пуста, возвращаем значение цены в точке формирования.
                if (this.managerPosition.Text.IsEmpty())
                {
                    double price = this.Points[0].Y;
                    return price.ToString(this.PriceFormat);
                }

                // Иначе - возвращаем заданную строку.
                return this.managerPosition.Text;
            }
        }

        /// <summary>
        ///     Возвращает или задает ценовой формат.
        /// </summary>
        public string PriceFormat
        {
            get
            {
                return this.priceFormat;
            }

            private set
            {
                this.priceFormat = value;
            }
        }

        /// <summary>
        ///     Возвращает или задает размер знака после запятой в цене
        /// </summary>
        public int PriceScale
        {
            get
            {
                return this.priceScale;
            }
        }

        /// <summary>
        ///     Возвращает точку смещения относительно вершины текста.
        /// </summary>
        protected virtual System.Windows.Point TextOffsetPoint
        {
            get
            {
                return this.textOffsetPoint;
            }

            set
            {
                this.textOffsetPoint = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     The received price format.
        /// </summary>
        /// <param name="parent">
        ///     The parent.
        /// </param>
        /// <param name="view">
        ///     The current.
        /// </param>
        /// <returns>
        ///     The received price format.
        /// </returns>
        private string GetPriceFormat(PathProvider parent, IChartDrawingSurface view = null)
        {
            // The instrument's format is used when the caller passes BitmapEventArgs. Otherwise
            // the view is used, and a matching chart section's vertical axis is preferred over the
            // instrument. As a side effect, priceScale is set from the same source as the format.
            // The method returns null when no source applies, so callers retry on later calls
            // while PriceFormat stays empty.
            var v = parent as BitmapEventArgs;
            if (v != null)
            {
                if (v.Control.ViewModel.ChartModel.Instrument != null)
                {
                    this.priceScale = v.Control.ViewModel.ChartModel.Instrument.PriceScale;
                    return v.Control.ViewModel.ChartModel.Instrument.PriceFormat;
                }
            }

            var d = view as ChartRenderBlock;
            if (d != null)
            {
                // Picks the section whose id equals the stored ChartSectionId. With no stored id,
                // no section matches and the instrument fallback below is used.
                var v2 = d.HostControl.Sections.FirstOrDefault(this.IsChartSection);
                if (v2 != null)
                {
                    var item = (QueueProvider)v2.RenderSection.RenderItemVAxis;
                    this.priceScale = item.IndicatorPriceScale;
                    return item.PriceFormat;
                }

                if (d.HostControl.Controller.Control.ViewModel.ChartModel.Instrument != null)
                {
                    this.priceScale = d.HostControl.Controller.Control.ViewModel.ChartModel.Instrument.PriceScale;
                    return d.HostControl.Controller.Control.ViewModel.ChartModel.Instrument.PriceFormat;
                }
            }

            return null;
        }

        /// <summary>
        ///     Старт
        /// </summary>
        protected override bool ConnectStore(PathProvider parent, ChartMouseEvent store)
        {
            // Первый этан, поставить первую точку
            if (this.Created == false)
            {
                if (store.ConnectBookmark == EventMouseButton.Left)
                {
                    // The first left click fixes point 0 and advances PointsCount. The label then
                    // immediately shows the clicked price.
                    this.Points[this.PointsCount++] = store.ShowResource;
                    if (this.PriceFormat.IsEmpty())
                    {
                        this.PriceFormat = this.GetPriceFormat(parent);
                    }

                    this.managerPosition.Text = this.Points[0].Y.ToString(this.PriceFormat);
                    this.managerPosition.TestVector(this, this.PriceText, ((IDrawingTool)this).OrderIndex);

                    // Округляем X координату переданной точки и сохраняем ее
                    var point = store.ShowResource;
                    // Snaps X to the nearest bar boundary. With BarWidth 10 and X 37, delta is 7,
                    // which is at least 5, so X becomes 40. With X 32, delta is 2, so X becomes
                    // 30. A delta below double.Epsilon means X is already on a boundary.
                    var delta = point.X % this.BarWidth;
                    if (Math.Abs(delta) < double.Epsilon)
                    {
                        return true;
                    }

                    if (delta >= this.BarWidth / 2.0)
                    {
                        ref var point2 = ref this.Points[0];
                        point2.X = point2.X + (this.BarWidth - delta);
                        return true;
                    }

                    ref var point3 = ref this.Points[0];
                    point3.X = point3.X - delta;

                    return true;
                }
            }

            // Создание метки завершено, дальнейшее передвижение
            if (this.PointsCount >= 1)
            {
                if (this.Created)
                {
                    if (this.Selected)
                    {
                        // The grab offset is stored so that a drag keeps the cursor at the same
                        // place relative to the label instead of jumping the label's anchor to the
                        // cursor.
                        this.CalculateOffset(this.Points[0], store.ShowResource);
                        // 0 means the cursor is on the label and starts a move; -1 falls through
                        // to the base handler.
                        this.SelectedSymbolPricePoint = this.TestOutline(parent, store.ShowResource);
                        if (this.SelectedSymbolPricePoint >= 0)
                        {
                            this.ProcessPlugin(ToolAction.MoveTool);
                            return true;
                        }
                    }
                }
            }

            // Во всех остальных случаях - работает базовый обработчик
            return base.ConnectStore(parent, store);
        }

        /// <summary>
        ///     Редактирование
        /// </summary>
        protected override bool EditSymbol(PathProvider parent, ChartMouseEvent store)
        {
            if (this.PointsCount >= 1)
            {
                // Проверяем, задан ли символ и выбран
                if (this.Created && this.Selected)
                {
                    if (this.SelectedSymbolPricePoint >= 0)
                    {
                        if (store.ConnectBookmark == EventMouseButton.Left)
                        {
                            // Двигаем выбранную точку
                            if (this.MouseDirectOver)
                            {
                                // A manual drag invalidates the X positions saved for other
                                // periods, so they are dropped and are not restored on the next
                                // period change.
                                this.PreviousPriceSymbolPosition.Clear();

                                // The position with the grab offset removed is snapped to the bar
                                // grid, using the same remainder approach as at creation.
                                double delta = (store.ShowResource.X - this.offsetX) % this.BarWidth;
                                if (Math.Abs(delta) < double.Epsilon)
                                {
                                    ref var point = ref this.Points[this.SelectedSymbolPricePoint];
                                    point.X = store.ShowResource.X - this.offsetX;
                                }

                                // This compares the remainder with 0.75 of BarWidth, not with half
                                // of it as creation and period change do. Any remainder of 0.75 of
                                // a bar or more rounds up to the next bar.
                                if (delta >= 0.75 * this.BarWidth)
                                {
                                    ref var point = ref this.Points[this.SelectedSymbolPricePoint];
                                    point.X = store.ShowResource.X + this.BarWidth - delta
                                              - this.offsetX;
                                }
                                else
                                {
                                    ref var point = ref this.Points[this.SelectedSymbolPricePoint];
                                    point.X = store.ShowResource.X - delta - this.offsetX;
                                }

                                ref var point1 = ref this.Points[this.SelectedSymbolPricePoint];
                                // Y is not snapped, so the price follows the cursor freely and the
                                // label text is refreshed from it below.
                                point1.Y = store.ShowResource.Y - this.offsetY;

                                if (this.PriceFormat.IsEmpty())
                                {
                                    this.PriceFormat = this.GetPriceFormat(parent);
                                }

                                this.managerPosition.Text = this.Points[0].Y.ToString(this.PriceFormat);
                                this.managerPosition.TestVector(this, this.PriceText, ((IDrawingTool)this).OrderIndex);
                                // pointMoved mirrors WasMoved so that ExitQueue can tell whether
                                // this drag changed anything.
                                this.WasMoved = true;
                                this.pointMoved = this.WasMoved;
                                this.TestToolbox(EventArgs.Empty);

                                return true;
                            }
                        }
                    }
                }
            }

            return base.EditSymbol(parent, store);
        }

        /// <summary>
        ///     The on delete symbol.
        /// </summary>
        /// <param name="parent">
        ///     The parent.
        /// </param>
        /// <param name="store">
        ///     The store.
        /// </param>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        protected override bool RemoveActivity(PathProvider parent, ChartMouseEvent store)
        {
            // The base handler runs first. The handler is then detached before RebuildControl,
            // which reattaches it only if the symbol is still selected, so it is never subscribed
            // twice.
            bool result = base.RemoveActivity(parent, store);
            this.managerPosition.optionsInstance -= this.OnSymbolPropertyChanged;
            this.RebuildControl();
            return result;
        }

        /// <summary>
        ///     The rebuild control.
        /// </summary>
        private void RebuildControl()
        {
            // The property editor is only hooked up while the symbol is selected.
            if (this.Selected == false)
            {
                return;
            }

            this.managerPosition.optionsInstance += this.OnSymbolPropertyChanged;
            this.managerPosition.TestVector(this, this.PriceText, ((IDrawingTool)this).OrderIndex);
        }

        /// <summary>
        ///     The on finish.
        /// </summary>
        /// <param name="parent">
        ///     The parent.
        /// </param>
        /// <param name="store">
        ///     The store.
        /// </param>
        /// <returns>
        ///     The <see cref="bool" />.
        /// </returns>
        protected override bool ExitQueue(PathProvider parent, ChartMouseEvent store)
        {
            // Если дошли до последней точки, завершаем создание элемента
            if (this.Points.Length == this.PointsCount)
            {
                if (this.Created == false)
                {
                    this.managerPosition.TestVector(
                        this, 
                        store.ShowResource.Y.ToString(this.PriceFormat), 
                        -1);

                    this.QuotePage();
                    this.managerPosition.optionsInstance -= this.OnSymbolPropertyChanged;
                    return true;
                }
            }

            // Редактирование завершено
            if (this.Created)
            {
                if (this.Selected)
                {
                    // Ending a drag clears the grabbed point. The text is pushed only when a move
                    // actually happened.
                    this.SelectedSymbolPricePoint = -1;
                    if (this.pointMoved)
                    {
                        this.managerPosition.TestVector(this, this.managerPosition.Text, -1);
                        this.pointMoved = false;
                    }
                }
            }

            // Если ни одно из действий выше не выполнилось, используем базовый обработчик
            return base.ExitQueue(parent, store);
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
            // The base hit test wins. The label body test below is only a fallback.
            int baseResult = this.SelectMenu(parent, point);
            if (baseResult >= 0)
            {
                return baseResult;
            }

            // The hit box extends lockAvailable times childValues to the left of the anchor and is
            // centred vertically on it. Under absolute positioning the values are divided by the
            // view scale to match point coordinates.
            double x1 = this.Points[0].X - this.lockAvailable * this.childValues;
            double y1 = this.Points[0].Y + this.parentWrapper * this.childValues / 2.0;
            double y2 = this.Points[0].Y - this.parentWrapper * this.childValues / 2.0;

            if (this.IsAbsolutePositioning)
            {
                x1 /= parent.QuoteStub;
                y1 /= parent.ListComponent;
                y2 /= parent.ListComponent;
            }

            var rightUp = new System.Windows.Point(x1, y1);

            // Проверяем, попала ли точка курсора в диапазон символа
            if ((point.X >= this.Points[0].X && point.X <= rightUp.X)
                || (point.X <= this.Points[0].X && point.X >= rightUp.X))
            {
                if ((point.Y >= y2 && point.Y <= rightUp.Y)
                    || (point.Y <= y2 && point.Y >= rightUp.Y))
                {
                    return 0;
                }
            }

            return -1;
        }

        /// <summary>
        ///     Метод для расчета формата символа.
        /// </summary>
        protected override Geometry SearchProject()
        {
            var drawing = new GeometryGroup();
            var gc = drawing.Children;
            // The path geometry is built from the measured width and height, so SearchProject must
            // run after ReplacePane has updated textHeight and symbolWidth.
            var pathData = string.Concat(
                "-0,100l-40,-11,30r", 
                this.symbolWidth, 
                ",12r+10,-11l", 
                this.textHeight * -1, 
                ",", 
                this.textHeight, 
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
            // The bitmap is anchored with its right edge at the reference point and centred
            // vertically, so a left label sits to the left of its price point.
            return new PointSegment(referencePoint, new System.Windows.Point(-bmp.Width, bmp.Height / -2.0));
        }

        /// <summary>
        ///     Рисование.
        /// </summary>
        protected override void ReplacePane(System.Windows.Media.DrawingContext dc, IChartDrawingSurface view, SolidColorBrush brush)
        {
            this.lastView = view;
            // The text is rewritten from the current price on every draw, except on the single
            // draw that follows a text edit in the property editor.
            if (this.textEdited == false)
            {
                // Если у нас PriceFormat пуст, вызываем GetPriceFormat-функцию, что бы в ней и сделать.
                if (this.PriceFormat.IsEmpty())
                {
                    this.PriceFormat = this.GetPriceFormat(null, view);
                }

                if (this.PriceFormat.IsEmpty() == false)
                {
                    this.managerPosition.Text = this.Points[0].Y.ToString(this.PriceFormat);
                }
            }

            this.textEdited = false;

            // Создаем временный bmp, что бы померить текст
            Bitmap bmp = this.Bitmap ?? new Bitmap(1, 1);

            this.textHeight = (int)Graphics.FromImage(bmp).MeasureString(this.PriceText, this.labelFont).Height;
            // The body is the text height plus 6 pixels of padding. The text offset is derived
            // from it so that the text sits inside the arrow shape.
            this.lockAvailable = this.textHeight + 6;

            this.symbolWidth = this.lockAvailable;
            this.TextOffsetPoint = new System.Windows.Point(this.textHeight - this.lockAvailable + 8, 4.5);

            SolidColorBrush dark = new SolidColorBrush(view.QuoteComponent(brush.Color));

            dc.DrawText(
                new FormattedText(
                    this.PriceText, 
                    CultureInfo.CurrentCulture, 
                    FlowDirection.LeftToRight, 
                    this.labelTypeface, 
                    10, 
                    dark), 
                this.TextOffsetPoint);
        }

        /// <summary>
        ///     The join cursor.
        /// </summary>
        /// <returns>
        ///     The <see cref="Cursor" />.
        /// </returns>
        protected override System.Windows.Forms.Cursor JoinCommand()
        {
            this.Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.Symbols.LabelLeft);
            return this.Win32Cursor.Cursor;
        }

        /// <summary>
        ///     The view update.
        /// </summary>
        public override void ViewPath()
        {
            base.ViewPath();
            this.RebuildControl();
        }

        /// <summary>
        ///     Применить форматирование к подписи при смене периода.
        /// </summary>
        /// <param name="value">
        ///     Значение текущего таймфрейма.
        /// </param>
        private void SavePreviousPosition(Period value)
        {
            // Сохраняем X координату и таймфрейм.
            if (this.Created)
            {
                // The X position is captured only for a created label. The previous period is
                // updated only when the outgoing period has a non-zero Count.
                this.PreviousPositionX = this.Points[0].X;
                if (value.Count != 0)
                {
                    this.PeriodPreviousValue = new Period(value.Type, value.Count);
                }
            }
        }

        /// <summary>
        ///     Сохранить новые данные позиции для данного таймфрейма и обновить позицию.
        /// </summary>
        private void ApplySavedPosition()
        {
            double x;
            if (this.Created)
            {
                // A missing entry leaves x at 0, and only positive values are restored, so a saved
                // X of 0 or below is ignored.
                this.PreviousPriceSymbolPosition.TryGetValue(this.Period, out x);
                if (x > 0)
                {
                    this.Points[0].X = x;
                    this.WasMoved = true;
                }
            }
        }

        /// <summary>
        ///     Предварительное вычисление смещения.
        /// </summary>
        private void CalculateOffset(System.Windows.Point symbolPoint, System.Windows.Point mousePoint)
        {
            // The cursor's distance from the anchor at mouse down, subtracted from later mouse
            // positions while dragging.
            this.offsetX = mousePoint.X - symbolPoint.X;
            this.offsetY = mousePoint.Y - symbolPoint.Y;
        }

        /// <summary>
        ///     Применить форматирование к позиции подписи при смене периода.
        /// </summary>
        private void ApplyPeriodPosition()
        {
            // Применяем координату к символу.
            this.PreviousPriceSymbolPosition[this.PeriodPreviousValue] = this.PreviousPositionX;

            // Округляем X координату выбранной точки и сохраняем ее
            var delta = this.Points[0].X % this.BarWidth;
            if (Math.Abs(delta) < double.Epsilon)
            {
                this.ApplySavedPosition();
                return;
            }

            this.WasMoved = true;
            if (delta >= this.BarWidth / 2.0)
            {
                ref var point = ref this.Points[0];
                point.X = point.X + (this.BarWidth - delta);
                this.ApplySavedPosition();
                return;
            }

            ref var point2 = ref this.Points[0];
            point2.X = point2.X - delta;
            this.ApplySavedPosition();
        }

        /// <summary>
        ///     The symbol_ property changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        protected void OnSymbolPropertyChanged(object sender, PartitionStream e)
        {
            // Реагируем на редактирование текста в Property Editor
            if (e.PropertyName == null)
            {
                return;
            }

            if (e.PropertyName == "Text")
            {
                this.managerPosition.Text = (string)e.PropertyValue;
                if (this.lastView != null)
                {
                    this.textEdited = true;
                    // The typed text is parsed back into the price. A text that is not a number
                    // makes double.Parse throw.
                    this.Points[0].Y = double.Parse(this.PriceText, this.PriceText.Contains(".") ? this.decimalFormat : this.integerFormat);
                    this.WasMoved = true;
                    // The bitmap is rebuilt from the last drawn view so that the new text appears
                    // without waiting for a redraw.
                    this.Bitmap = this.SortStub(this.lastView);
                }
            }
        }

        /// <summary>
        ///     Отрисовка.
        /// </summary>
        protected override void QuoteSymbol(Rect rect, Rect clipRect, IChartDrawingSurface view)
        {
            // Символ нормально рисуется в том случае когда задана X координата.
            if (this.PointsCount >= 1)
            {
                // Nothing is drawn until the first point has been placed.
                base.QuoteSymbol(rect, clipRect, view);
            }
        }

        /// <summary>
        ///     Функция для проверки подходит ли активный документ под запрошенный section id с учетом undefined id.
        /// </summary>
        private bool IsChartSection(ChartControlSection section)
        {
            Guid sectionId = section.MainRenderBlock.SectionId;
            Guid? chartSectionId = this.parentPropStore.ChartSectionId;
            if (chartSectionId.HasValue)
            {
                return sectionId == chartSectionId.Value;
            }

            return false;
        }

        #endregion
    }
}
