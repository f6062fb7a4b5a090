/*
 * Keeps the property panel in step with the chart drawing tool in focus, in both directions. When
 * the active chart, its selection or the option source reports a change, UpdateFromSelection reads
 * the reference tool's style, font, arrow and price values into the panel properties while
 * canApply is false, so those setters do not write the values back. When the user changes a panel
 * property, its setter calls ApplyToTool, which copies the panel values into the tool's properties
 * and refreshes the chart, and many setters then queue SaveToolProperties. Saving stores the
 * properties in the shared propertiesCache, keyed by the tool's runtime type, and serializes them
 * into ToolsStyleRepository, from which FormatPciture refills the cache. Horizontal lines and
 * price symbols are also tied to SymbolPrice through event subscriptions, so price edits flow both
 * ways.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Client.Contracts;
using Common.NormeRix;
using GarsaVik.Client.Chart.ViewModel.Tools;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Common.NormeRix.Model;
using GarsaVik.Model.Programming.Indicators;
using Model.Client;
using NLog;
using Symbol = GarsaVik.Client.Chart.ViewModel.Tools.BaseSymbol;
using HLine = GarsaVik.Client.Chart.ViewModel.Tools.HLine;
using Text = GarsaVik.Client.Chart.ViewModel.Tools.Text;
using Shape1 = GarsaVik.Client.Chart.ViewModel.Tools.Shape;
using Color = System.Windows.Media.Color;
using Styles = GarsaVik.Client.Contracts.Chart.Styles;

namespace Client.Chart
{
    /// <summary>
    /// Представляет объект, поддерживающий панель свойств для объекта на диаграмме, 
    /// выбранного в данный момент.
    /// </summary>
    public sealed class ChartToolPropertiesViewModel : ViewModelBase, OutlineHelperClientScope, INotifyPropertyChanged
    {
        /// <summary>
        /// Хранилище сохранённых свойств инструментов.
        /// </summary>
        internal IToolsStyleRepository ToolsStyleRepository { get; set; }

        /// <summary>
        /// Выполняет подготовку внутренней модели объекта для дальнейшего использования. 
        /// </summary>
        public void FormatPciture()
        {
            // Loads every stored tool style and turns each into a cache entry keyed by the tool
            // type it names. ToolsStyleRepository must be assigned before this call, because
            // NavigateStore is called on it directly.
            var items = MenuType.FreeDatabase(ToolsStyleRepository.NavigateStore());
            foreach (var item in items)
            {
                // An entry is cached only when its tool type name resolves to a type and that type
                // has no entry yet. For duplicates the first stored entry wins, and an entry
                // already in the cache is kept.
                var itemType = MenuToken.FreeDatabase(item.TypeName);
                if ((itemType != null) && (!propertiesCache.ContainsKey(itemType)))
                {
                    // The data is deserialized with the separately stored properties type. If
                    // deserialization fails, DeserializeProperties logs the error and returns
                    // null, and that null is still cached under the tool type.
                    propertiesCache.Add(itemType, DeserializeProperties(item.Data, MenuToken.FreeDatabase(item.TypeNameProp)));
                    continue;
                }

                // Unresolved type names and duplicates both end here. They are only logged as a
                // warning with the stored type name, and loading continues with the next item.
                logger.Log(LogLevel.Warn, OutlineService.FreeDatabase(3718) + item.TypeName);
            }
        }

        // NLog Logger object.
        private static readonly Logger logger = NetworkSet.FreeDatabase();

        /// <summary>
        /// Активная модель диаграммы.
        /// </summary>
        private IChartViewModel chartViewModel;

        /// <summary>
        /// Источник инструмента, свойствами которого управляет панель.
        /// </summary>
        private readonly DeploymentSet toolSource;

        /// <summary>
        /// Provides functionality to apply user actions to properties.
        /// </summary>
        private IDrawingTool referenceTool;

        /// <summary>
        /// Provides functionality to determine if interaction with properties is required.
        /// </summary>
        private bool canApply;


        /// <summary>
        /// Manages the loading and persistence of serialized property data.
        /// </summary>
        private IChartsManager chartsManager;

        /// <summary>
        /// Содержит текущий вид диаграммы торговой системы.
        /// </summary>
        private readonly IChartViewManager viewManager;

        /// <summary>
        /// Хранит данные свойств объектов на диаграмме.
        /// </summary>
        private readonly Dictionary<Type, Object> propertiesCache;

        /// <summary>
        /// Backing fields for the panel values. The nullable style fields hold null when the panel
        /// has no value, and ApplyStyle then leaves the tool's matching style value untouched.
        /// </summary>
        private bool isEnabled;
        private Color? color1;
        private Color? color2;
        private LineDashStyle? dashStyle1;
        private LineDashStyle? dashStyle2;
        private LineThickness? lineThickness;
        private InstrumentType type = InstrumentType.Line;
        private string fontFamily = OutlineService.FreeDatabase(3777);
        private double fontSize;
        private bool isBold;
        private bool isItalic;
        private bool applyAdditionalLevels;
        private bool isArrow;
        private decimal symbolPrice;
        private bool isFontStyleItalic;
        private bool isApplyAdditionalLevels;
        private bool isArrowChecked;
        private bool isFontWeightBold;
        /// <summary>
        /// True by default. OnSymbolPriceChanged clears it for one SymbolPrice assignment so that
        /// an incoming price updates only the panel, and the setter then sets it back to true.
        /// </summary>
        private bool applyPriceToTool = true;
        private bool isDropDownOpen;
        /// <summary>
        /// True only while the SymbolPrice setter is applying to the tool. ApplyTextProperties uses
        /// it to decide that the price text changed, rather than a style.
        /// </summary>
        private bool isPriceUpdating;
        /// <summary>
        /// Two number formats for parsing price text. separatorNumberFormat is used when the text
        /// contains the marker string it was configured with, and defaultNumberFormat otherwise.
        /// </summary>
        private readonly NumberFormatInfo separatorNumberFormat;
        private readonly NumberFormatInfo defaultNumberFormat;
        private string mask;
        private decimal step;

        /// <summary>
        /// Initializes a new instance of ChartToolPropertiesViewModel class
        /// </summary>
        /// <param name="options">The object to manage properties of.</param>
        /// <param name="settings">The properties cache to read and write properties.</param>
        /// <param name="view">The current view of the diagram.</param>
        public ChartToolPropertiesViewModel(DeploymentSet options, Dictionary<Type, Object> settings, IChartViewManager view)
        {
            // Both formats are built once here and are only read afterwards, by SetProperties and
            // OnSymbolPriceChanged.
            var separatorFormat = new NumberFormatInfo();
            FileCollection.FreeDatabase(separatorFormat, OutlineService.FreeDatabase(3576));
            separatorNumberFormat = separatorFormat;

            var defaultFormat = new NumberFormatInfo();
            FileCollection.FreeDatabase(defaultFormat, OutlineService.FreeDatabase(3792));
            defaultNumberFormat = defaultFormat;

            toolSource = options;
            // The caller's dictionary reference is stored, so entries written by
            // SaveToolProperties are seen by every holder of the same dictionary.
            propertiesCache = settings;
            viewManager = view;

            // The option source, and later the active chart, both feed OnToolPropertyChanged.
            // chartViewModel stays null until the view manager reports an active chart change.
            // Until then UpdateFromSelection leaves the panel values unchanged and
            // CurrentlySelectedTool returns null.
            options.PropertyChanged += OnToolPropertyChanged;
            view.PropertyChanged += OnViewManagerPropertyChanged;
        }

        /// <summary>
        /// Provides logic to handle the setting of the drop-down open state.
        /// </summary>
        public bool IsDropDownOpen
        {
            // Closing the drop-down is the point where an undo state of the chart's tools is
            // recorded and the selected tool's properties are queued for saving; opening it only
            // stores the flag. The cast needs an active chart that is a DatabaseToken.
            set
            {
                isDropDownOpen = value;
                if (!isDropDownOpen) // this means drop down is closed
                {
                    UndoRedoManager.AddState(((DatabaseToken)chartViewModel).Tools);
                    ScheduleSaveToolProperties(CurrentlySelectedTool);
                }
            }
            get { return isDropDownOpen; }
        }

        /// <summary>
        /// Provides functionality for the first color property.
        /// </summary>
        public Color? Color1
        {
            // The color, dash style and thickness setters only apply to the tool. In this class,
            // their save and undo state are triggered when IsDropDownOpen becomes false. An equal
            // value returns early without applying or notifying.
            get { return color1; }
            set
            {
                if (color1 == value)
                    return;
                color1 = value;
                ApplyToTool();
                OnPropertyChanged(OutlineService.FreeDatabase(193));
            }
        }


        /// <summary>
        /// Provides functionality for the second color property.
        /// </summary>
        public Color? Color2
        {
            // Color2 is written by ApplyStyle to the inner line style, the fill style, or both,
            // depending on which ones the tool's properties supply.
            get { return color2; }
            set
            {
                if (color2 == value)
                    return;
                color2 = value;
                ApplyToTool();
                OnPropertyChanged(OutlineService.FreeDatabase(206));
            }
        }

        /// <summary>
        /// Provides functionality for the first line style property.
        /// </summary>
        public LineDashStyle? DashStyle1
        {
            get { return dashStyle1; }
            set
            {
                if (dashStyle1 == value)
                    return;
                dashStyle1 = value;
                ApplyToTool();
                OnPropertyChanged(OutlineService.FreeDatabase(115));
            }
        }

        /// <summary>
        /// Provides functionality for the second line style property.
        /// </summary>
        public LineDashStyle? DashStyle2
        {
            get { return dashStyle2; }
            set
            {
                if (dashStyle2 == value)
                    return;
                dashStyle2 = value;
                ApplyToTool();
                OnPropertyChanged(OutlineService.FreeDatabase(136));
            }
        }

        /// <summary>
        /// Provides functionality for the line thickness property.
        /// </summary>
        public LineThickness? LineThickness
        {
            get { return lineThickness; }
            set
            {
                if (lineThickness == value)
                    return;
                lineThickness = value;
                ApplyToTool();
                OnPropertyChanged(OutlineService.FreeDatabase(157));
            }
        }

        /// <summary>
        /// Integer view of LineThickness, used to compare with and copy to style widths. The setter
        /// clamps into the Thickness1..Thickness6 enum range: a value above (int)Thickness6 becomes
        /// Thickness6, a value below (int)Thickness1 becomes Thickness1, and null clears the
        /// thickness.
        /// </summary>
        private int? Width
        {
            set
            {
                if (value == null)
                {
                    LineThickness = null;
                    return;
                }
                if (value > (int)GarsaVik.Common.NormeRix.Model.LineThickness.Thickness6)
                    LineThickness = GarsaVik.Common.NormeRix.Model.LineThickness.Thickness6;
                else if (value < (int)GarsaVik.Common.NormeRix.Model.LineThickness.Thickness1)
                    LineThickness = GarsaVik.Common.NormeRix.Model.LineThickness.Thickness1;
                else
                    LineThickness = (GarsaVik.Common.NormeRix.Model.LineThickness)Enum.ToObject(typeof(GarsaVik.Common.NormeRix.Model.LineThickness), value);
            }
            get
            {
                // Null when the panel has no thickness, so a comparison with a style's integer
                // width then reports a difference.
                if (lineThickness == null)
                    return null;
                return (int)lineThickness;
            }
        }

        /// <summary>
        /// Provides functionality for the line type property.
        /// </summary>
        public InstrumentType Type
        {
            // Type only notifies. Unlike the style setters it never calls ApplyToTool, so changing
            // it does not touch the tool.
            get { return type; }
            set
            {
                if (type == value)
                    return;
                type = value;
                OnPropertyChanged(OutlineService.FreeDatabase(184));
            }
        }

        /// <summary>
        /// Provides functionality for the font family property.
        /// </summary>
        public String FontFamily
        {
            get { return fontFamily; }
            set
            {
                if (fontFamily == value)
                    return;
                fontFamily = value;
                ApplyToTool();
                // Font changes are applied and queued for saving at once, unlike colors and dash
                // styles, which wait for the drop-down to close.
                ScheduleSaveToolProperties(CurrentlySelectedTool);
                OnPropertyChanged(OutlineService.FreeDatabase(3206));
            }
        }

        /// <summary>
        /// Provides functionality for the font size property.
        /// </summary>
        public double FontSize
        {
            get { return fontSize; }
            set
            {
                if (fontSize == value)
                    return;
                // The size is clamped to 6..72 after the equality check: 1 becomes 6, 100 becomes
                // 72, and 12 stays 12. The check compares the unclamped value, so assigning 100
                // again while the size is already 72 applies and saves once more.
                fontSize = Math.Min(Math.Max(value, 6d), 72d);
                ApplyToTool();
                ScheduleSaveToolProperties(CurrentlySelectedTool);
                OnPropertyChanged(OutlineService.FreeDatabase(3227));
            }
        }

        /// <summary>
        /// Provides functionality for the bold font property.
        /// </summary>
        public bool IsBold
        {
            get { return isBold; }
            set
            {
                if (isBold == value)
                    return;
                isBold = value;
                ApplyToTool();
                ScheduleSaveToolProperties(CurrentlySelectedTool);
                OnPropertyChanged(OutlineService.FreeDatabase(3244));
            }
        }

        /// <summary>
        /// Provides functionality for the fibonacci additional levels.
        /// </summary>
        public bool ApplyAdditionalLevels
        {
            get { return applyAdditionalLevels; }
            set
            {
                if (applyAdditionalLevels == value)
                    return;
                applyAdditionalLevels = value;
                ApplyToTool();
                ScheduleSaveToolProperties(CurrentlySelectedTool);
                OnPropertyChanged(OutlineService.FreeDatabase(3257));
            }
        }

        /// <summary>
        /// Provides functionality for the italic font property.
        /// </summary>
        public bool IsItalic
        {
            get { return isItalic; }
            set
            {
                if (isItalic == value)
                    return;
                isItalic = value;
                ApplyToTool();
                ScheduleSaveToolProperties(CurrentlySelectedTool);
                OnPropertyChanged(OutlineService.FreeDatabase(3300));
            }
        }

        /// <summary>
        /// Provides functionality for the font weight property.
        /// </summary>
        public bool IsFontWeightBold
        {
            get { return isFontWeightBold; }
            set
            {
                // Sets the checkbox flag and forwards it to IsBold, which does the apply and save.
                // There is no equality check here, so every assignment notifies.
                isFontWeightBold = value;
                IsBold = isFontWeightBold;
                OnPropertyChanged(OutlineService.FreeDatabase(3317));
            }
        }

        /// <summary>
        /// Provides functionality for the font style property.
        /// </summary>
        public bool IsFontStyleItalic
        {
            get { return isFontStyleItalic; }
            set
            {
                // Same pattern as IsFontWeightBold: the checkbox flag is stored, and IsItalic
                // decides whether anything is applied.
                isFontStyleItalic = value;
                IsItalic = isFontStyleItalic;
                OnPropertyChanged(OutlineService.FreeDatabase(3350));
            }
        }


        /// <summary>
        /// Provides functionality for the property to activate ApplyAdditionalLevels in GUI.
        /// </summary>
        public bool IsApplyAdditionalLevels
        {
            get { return isApplyAdditionalLevels; }
            set
            {
                // Forwards to ApplyAdditionalLevels, which applies the flag to fibo properties and
                // queues a save only when it changes.
                isApplyAdditionalLevels = value;
                ApplyAdditionalLevels = isApplyAdditionalLevels;
                OnPropertyChanged(OutlineService.FreeDatabase(3385));
            }
        }

        /// <summary>
        /// Provides functionality for the property to activate IsArrow in GUI.
        /// </summary>
        public bool IsArrowChecked
        {
            get { return isArrowChecked; }
            set
            {
                // Besides forwarding to IsArrow, a real change of the arrow flag records an undo
                // state of the chart's tools. This also happens when SetProperties reads a tool
                // whose arrow flag differs from the panel.
                isArrowChecked = value;
                if (IsArrow != isArrowChecked)
                {
                    IsArrow = isArrowChecked;
                    UndoRedoManager.AddState(((DatabaseToken)chartViewModel).Tools);
                }
                OnPropertyChanged(OutlineService.FreeDatabase(3432));
            }
        }

        /// <summary>
        /// Provides functionality for the symbol price property.
        /// </summary>
        public Decimal SymbolPrice
        {
            set
            {
                if (symbolPrice == value)
                    return;

                // When the helper check of the value against decimal.MinValue holds and the
                // selected tool is a horizontal line, the line's BatchBuildBuilder is called
                // instead and the stored price stays unchanged. A VLine also passes the HLine
                // test, so it is excluded explicitly.
                if (DatabaseScope.FreeDatabase(value, decimal.MinValue))
                    if (CurrentlySelectedTool is HLine && !(CurrentlySelectedTool is VLine))
                    {
                        ((BaseTool)CurrentlySelectedTool).BatchBuildBuilder();
                        return;
                    }

                symbolPrice = value;
                // isPriceUpdating brackets the apply, so ApplyTextProperties treats this call as a
                // price change. When applyPriceToTool is false, the price came from the tool and
                // only the panel is updated.
                isPriceUpdating = true;

                if (applyPriceToTool)
                {
                    ApplyToTool();
                    ScheduleSaveToolProperties(CurrentlySelectedTool);
                }

                // Both flags are restored before notifying, so the next assignment applies to the
                // tool again.
                applyPriceToTool = true;
                isPriceUpdating = false;
                OnPropertyChanged(OutlineService.FreeDatabase(3461));
                // After notification the price is also pushed into the first point of a selected
                // horizontal line, unless toolSource supplies the tool.
                ApplySymbolPrice();
            }
            get { return symbolPrice; }
        }

        /// <summary>
        /// Provides functionality for the property to activate property manager in GUI.
        /// </summary>
        public bool IsEnabled
        {
            set
            {
                // Every assignment, including a repeated value, notifies and rebinds the
                // horizontal line: it subscribes when enabled and unsubscribes when disabled.
                isEnabled = value;
                OnPropertyChanged(OutlineService.FreeDatabase(219));
                BindHorizontalLine();
            }
            get { return isEnabled; }
        }

        /// <summary>
        /// Provides functionality for trend type - simple or with arrow
        /// </summary>
        public bool IsArrow
        {
            set
            {
                if (isArrow == value)
                    return;
                isArrow = value;
                ApplyToTool();
                ScheduleSaveToolProperties(CurrentlySelectedTool);
                OnPropertyChanged(OutlineService.FreeDatabase(3484));
            }
            get { return isArrow; }
        }

        /// <summary>
        /// Формат отображения цены.
        /// </summary>
        public string Mask
        {
            get { return mask; }
            set
            {
                // Mask and Step are filled from the instrument or from a price symbol. Step is one
                // unit in the last decimal place of price scale minus one.
                mask = value;
                OnPropertyChanged(OutlineService.FreeDatabase(3499));
            }
        }

        /// <summary>
        /// Шаг изменения цены.
        /// </summary>
        public decimal Step
        {
            get { return step; }
            set
            {
                step = value;
                OnPropertyChanged(OutlineService.FreeDatabase(3508));
            }
        }

        /// <summary>
        /// Этот метод вызывается, когда меняются свойства диспетчера представлений диаграмм.
        /// </summary>
        /// <remarks>
        /// Метод делает необходимые обновления в свойствах панели.
        /// </remarks>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Параметры вызова метода.</param>
        private void OnViewManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Если сменилась активная модель диаграммы.
            if (e.PropertyName == OutlineService.FreeDatabase(3517))
            {
                // The handler is moved from the old active chart to the new one, so only one
                // chart's changes reach this panel. A null new chart leaves the panel values as
                // they were.
                if (chartViewModel != null)
                    chartViewModel.PropertyChanged -= OnToolPropertyChanged;

                chartViewModel = viewManager.ActiveChartViewModel;

                if (chartViewModel != null)
                {
                    chartViewModel.PropertyChanged += OnToolPropertyChanged;
                    UpdateFromSelection();
                }
            }
        }

        /// <summary>
        /// Этот метод вызывается, когда выделение инструментов меняется.
        /// </summary>
        /// <remarks>
        /// Метод делает необходимые обновления в свойствах панели.
        /// </remarks>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Параметры вызова метода.</param>
        private void OnToolPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the two named property changes trigger a reread; all others are ignored. The
            // same handler serves both the option source and the active chart.
            if ((e.PropertyName == OutlineService.FreeDatabase(3540) ||
                e.PropertyName == OutlineService.FreeDatabase(3567)))
                UpdateFromSelection();
        }

        /// <summary>
        /// Устанавливает свойства в значения по умолчанию.
        /// </summary>
        private void ResetProperties()
        {
            // IsEnabled is cleared first, while referenceTool still points at the old tool, so
            // BindHorizontalLine can unsubscribe from that tool's price event before referenceTool
            // is cleared.
            IsEnabled = false;
            canApply = false;
            LineThickness = null;
            Color1 = null;
            Color2 = null;
            DashStyle1 = null;
            DashStyle2 = null;
            Type = InstrumentType.Line;
            referenceTool = null;
            FontFamily = null;
            // The FontSize setter clamps this 1 up to 6. canApply is already false here, so none
            // of these setters write into a tool.
            FontSize = 1;
        }

        /// <summary>
        /// Определяет тип инструмента для панели свойств.
        /// </summary>
        /// <param name="tool">Отображаемый объект аннотации.</param>
        private void SetToolType(IDrawingTool tool)
        {
            // Any tool makes the panel enabled. The first matching test wins, so the narrower
            // checks sit inside or ahead of broader ones: ray before trend line, LabelLeftSymbol
            // before other symbols, and the named shapes before the general shape. A tool that
            // matches no test keeps the previous Type.
            IsEnabled = true;

            if (tool is GarsaVik.Client.Chart.ViewModel.Tools.Fibo)
            {
                Type = InstrumentType.FibonacciLevels;
                // A Fibo tool starts as FibonacciLevels and switches to Fibonacci when the
                // ControlManager check of its runtime type against Fibo holds.
                if (ControlManager.FreeDatabase(tool.GetType(), typeof(GarsaVik.Client.Chart.ViewModel.Tools.Fibo)))
                {
                    Type = InstrumentType.Fibonacci;
                }
                return;
            }

            if (tool is GarsaVik.Client.Chart.ViewModel.Tools.Ellipse ||
                tool is GarsaVik.Client.Chart.ViewModel.Tools.Triangle ||
                tool is GarsaVik.Client.Chart.ViewModel.Tools.Rectangle)
            {
                Type = InstrumentType.Shapes;
                return;
            }

            if (tool is GarsaVik.Client.Chart.ViewModel.Tools.TrendLine)
            {
                if (tool is GarsaVik.Client.Chart.ViewModel.Tools.TrendLineRay)
                {
                    Type = InstrumentType.Ray;
                    return;
                }
                Type = InstrumentType.TrendLine;
                return;
            }
            
            if (
                tool is GarsaVik.Client.Chart.ViewModel.Tools.VLine ||
                tool is GarsaVik.Client.Chart.ViewModel.Tools.AndrewsPitchfork ||
                tool is GarsaVik.Client.Chart.ViewModel.Tools.PolyLine)
            {
                Type = InstrumentType.Line;
                return;
            }

            if (tool is GarsaVik.Client.Chart.ViewModel.Tools.HLine)
            {
                Type = InstrumentType.HLine;
                return;
            }

            if (tool is Symbol)
            {
                if (tool is LabelLeftSymbol)
                {
                    Type = InstrumentType.PriceSymbol;
                    return;
                }
                Type = InstrumentType.Symbols;
                return;
            }

            if (tool is Text)
            {
                Type = InstrumentType.Text;
                return;
            }

            if (tool is Shape1)
            {
                Type = InstrumentType.Shapes;
                return;
            }
        }

        /// <summary>
        /// Устанавливает поддерживаемые свойства.
        /// </summary>
        /// <param name="outStyle">Стиль линии-контура.</param>
        /// <param name="inStyle">Стиль линии-заливки.</param>
        /// <param name="fillStyle">Стиль заливки.</param>
        /// <param name="fontFamily">Имя шрифта.</param>
        /// <param name="isItalic">True, если наклонный шрифт.</param>
        /// <param name="isBold">True, если жирный шрифт.</param>
        /// <param name="fontSize">Размер шрифта.</param>
        /// <param name="text">Текст.</param>
        /// <param name="isArrow">True, если трендовая линия со стрелкой.</param>
        private void SetProperties(Styles.LineStyle outStyle, Styles.LineStyle inStyle = null, Styles.FillStyle fillStyle = null, string fontFamily = null, bool isItalic = false, bool isBold = false, int fontSize = 0, string text = null, bool isArrow = false)
        {
            // Reads a tool's styles into the panel and sets only values that differ, so unchanged
            // properties raise no notifications. Unlike ApplyStyle, the outer style values are
            // read without any null check.
            if (Width != outStyle.Width)
                Width = outStyle.Width;
            if (Color1 != outStyle.Color)
                Color1 = outStyle.Color;
            if (DashStyle1 != outStyle.DashStyle)
                DashStyle1 = outStyle.DashStyle;

            if (inStyle != null)
            {
                if (Color2 != inStyle.Color)
                    Color2 = inStyle.Color;
                if (DashStyle2 != inStyle.DashStyle)
                    DashStyle2 = inStyle.DashStyle;
            }
            
            // When both an inner line style and a fill style are passed, the fill color is read
            // last and wins for Color2.
            if (fillStyle != null)
            {
                if (Color2 != fillStyle.Color)
                    Color2 = fillStyle.Color;
            }

            if (fontFamily != null)
                FontFamily = fontFamily;

            // These three always go through the checkbox wrappers, so both the checkbox flags and
            // the backing flags follow the tool. Because their defaults are false, tools without
            // font or arrow data reset them.
            IsFontStyleItalic = isItalic;
            IsFontWeightBold = isBold;
            IsArrowChecked = isArrow;

            // A font size of 0 means the caller has none, so the current size is kept.
            if (fontSize != 0)
                FontSize = fontSize;

            // Only a LabelLeftSymbol with non-empty text sets the price panel, taking Mask from
            // its format and Step from its scale.
            if (!string.IsNullOrEmpty(text))
            {
                var lsymb = CurrentlySelectedTool as LabelLeftSymbol;
                if (lsymb != null)
                {
                    Mask = lsymb.PriceFormat;
                    if (lsymb.PriceScale != 0)
                    {
                        // For example, PriceScale 3 gives decimal scale 2 and a Step of 0.01.
                        // PriceScale 0 is skipped because 0 - 1 cast to byte is 255, a scale the
                        // decimal constructor rejects.
                        Step = new decimal(1, 0, 0, false, (byte)(lsymb.PriceScale - 1));
                    }
                    // Decimal.Parse throws FormatException on text that does not fit the chosen
                    // format. The separator format is chosen when the text contains the same
                    // marker string it was configured with.
                    SymbolPrice = Decimal.Parse(text, text.Contains(OutlineService.FreeDatabase(3576)) ? separatorNumberFormat : defaultNumberFormat);
                }
            }
        }

        /// <summary>
        /// используется для биндинга горизонтальной линии к цене
        /// </summary>
        private void BindHorizontalLine()
        {
            // The view manager is cast to TreeNodeLayout, which throws InvalidCastException for
            // any other implementation. Mask and Step come from the chart's instrument when one is
            // found.
            var view = (TreeNodeLayout)viewManager;
            if (view.InstrumentsVm != null)
            {
                var instrumentVm = view.InstrumentsVm.GetInstrumentVm(chartViewModel.InstrumentId);
                if (instrumentVm != null)
                {
                    Mask = instrumentVm.Model.PriceFormat;
                    if (instrumentVm.PriceScale != 0)
                        Step = new decimal(1, 0, 0, false, (byte)(instrumentVm.PriceScale - 1));
                }
            }

            // Only true horizontal lines bind; a VLine that also passes the HLine cast is dropped.
            var hLine = referenceTool as HLine;
            if (hLine is VLine)
                hLine = null;

            if (IsEnabled)
            {
                if (hLine != null)
                {
                    // Subscribing to wrapperSet makes line moves flow into SymbolPrice, and the
                    // panel starts with the price of the line's first point.
                    hLine.wrapperSet += OnHorizontalLinePriceChanged;
                    SymbolPrice = (decimal)hLine.Points[0].Y;
                }
            }
            else
            {
                // Disabling removes the handler from the reference tool. ResetProperties relies on
                // referenceTool still being set at this moment.
                if (hLine != null)
                    hLine.wrapperSet -= OnHorizontalLinePriceChanged;
            }
        }

        /// <summary>
        /// используется для биндинга горизонтальной линии к цене
        /// </summary>
        private void ApplySymbolPrice()
        {
            // A tool from toolSource is never moved by the price field. Only a selected horizontal
            // line gets the price, as the Y of its first point.
            if (toolSource.Tool != null)
                return;
            var hLine = CurrentlySelectedTool as HLine;
            if (hLine != null && !(hLine is VLine))
                hLine.Points[0].Y = (double)SymbolPrice;
        }

        /// <summary>
        /// используется для биндинга горизонтальной линии к цене
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="price">Значение цены.</param>
        private void OnHorizontalLinePriceChanged(object sender, double price)
        {
            // The price from the line goes through SymbolPrice, which applies, saves and then
            // writes the same value back to the line's first point.
            SymbolPrice = (decimal)price;
        }

        /// <summary>
        /// Устанавливает свойства инструмента.
        /// </summary>
        /// <param name="toolProps">Свойства инструмента</param>
        private void SetToolProperties(object toolProps)
        {
            // Dispatches on the runtime type of the properties object, and the first match
            // returns. ShareProperties, FiboProperties, SymbolProperties, TextProperties and
            // TrendLineProperties are checked in that order, and anything else leaves the panel
            // unchanged.
            var sp = toolProps as ShareProperties;
            if (sp != null)
            {
                // For ShareProperties the second style is passed as the fill style, so Color2
                // becomes its fill color.
                SetProperties(sp.Style, null, sp.Style2);
                return;
            }

            var fp = toolProps as FiboProperties;
            if (fp != null)
            {
                SetProperties(fp.Style, fp.Style2);
                ApplyAdditionalLevels = fp.AppliedAdditionalLevels;
                return;
            }

            var symp = toolProps as SymbolProperties;
            if (symp != null)
            {
                // Symbols pass their text, which SetProperties parses into SymbolPrice for left
                // price labels. Text tools pass null and keep the current price.
                SetProperties(symp.Style, null, null, symp.FontFamily, symp.IsItalic, symp.IsBold, symp.FontSize, symp.Text, false);
                return;
            }

            var tp = toolProps as TextProperties;
            if (tp != null)
            {
                SetProperties(tp.Style, null, null, tp.FontFamily, tp.IsItalic, tp.IsBold, tp.FontSize, null, false);
                return;
            }

            var tlp = toolProps as TrendLineProperties;
            if (tlp != null)
            {
                // Trend lines supply only their outer style and arrow flag, so the font checkboxes
                // are reset to false.
                SetProperties(tlp.Style, null, null, null, false, false, 0, null, tlp.IsArrow);
                return;
            }
        }

        /// <summary>
        /// Copies the last saved properties of the same tool type into a trend line tool through
        /// ExtractAction. The cache lock is taken because saves started through StartNew write the
        /// same dictionary. Tools without TrendLineProperties, or whose type has no entry, are left
        /// as they are.
        /// </summary>
        private void ApplyCachedProperties(IDrawingTool tool)
        {
            var trendLineProps = tool.Properties as TrendLineProperties;
            if (trendLineProps != null)
            {
                var toolType = tool.GetType();
                lock (propertiesCache)
                {
                    if (propertiesCache.ContainsKey(toolType))
                    {
                        trendLineProps.ExtractAction(propertiesCache[toolType]);
                    }
                }
            }
        }

        /// <summary>
        /// Свойства инструмента сохраняются в кэше в памяти и в хранилище.
        /// </summary>
        /// <param name="tool">Объект, со свойствами которого осуществляется работа.</param>
        private void SaveToolProperties(IDrawingTool tool)
        {
            // Upserts the tool's properties object itself under the tool's runtime type. A later
            // tool of that type then receives these settings through ApplyCachedProperties.
            var toolType = tool.GetType();
            lock (propertiesCache)
            {
                if (!propertiesCache.ContainsKey(toolType))
                    propertiesCache.Add(toolType, tool.Properties);
                else
                    propertiesCache[toolType] = tool.Properties;
            }

            // Persisting happens outside the lock. Its failures are logged inside
            // PersistProperties and do not stop the chart updates below.
            PersistProperties(toolType, tool.Properties);

            tool.ToggleDeployment();

            // chartsManager must be set through ChartsManager before a save reaches a tool with an
            // owner, because it is called directly here.
            if (tool.ChartTool.Owner != null)
                chartsManager.UpdateChartTool(viewManager.ActiveChartViewModel.ChartModel, tool.ChartTool);

            if (tool.ChartTool.Owner != null)
                chartsManager.UpdateChartTool(tool.ChartTool.Owner, tool.ChartTool);
        }

        private void PersistProperties(Type toolType, object properties)
        {
            try
            {
                // Serializes the properties with a serializer built for the type from
                // ProcessEditor.FreeDatabase, turns the stream into a string, and stores it in a
                // ToolStyle together with values derived from the tool type and the properties
                // type. FormatPciture later resolves such a tool type and properties type and
                // deserializes the stored text.
                using (var stream = ResourceConverter.FreeDatabase())
                {
                    var type = ProcessEditor.FreeDatabase(properties);
                    var serializer = GroupStack.FreeDatabase(type);
                    RegistryQueue.FreeDatabase(serializer, stream, properties);
                    string value = VectorStream.FreeDatabase(DialogTree.FreeDatabase(), BitmapInvoker.FreeDatabase(stream));

                    var task = ToolsStyleRepository.ProcessResource(new ToolStyle(ViewProvider.FreeDatabase(toolType), ViewProvider.FreeDatabase(type), value));
                }
            }
            catch (Exception exception)
            {
                // Any exception in serializing or storing is logged as an error and swallowed, so
                // the calling save continues.
                logger.Log(LogLevel.Error, OutlineService.FreeDatabase(3579), exception);
            }
        }

        /// <summary>
        /// Прочитывает из текстовой строки XML свойства по указанному типу объекта.
        /// </summary>
        /// <param name="xml">Строка со свойствами объекта.</param>
        /// <param name="type">Тип объекта для поиска свойств.</param>
        /// <returns>Свойства объекта.</returns>
        private static object DeserializeProperties(string xml, Type type)
        {
            // Returns null after logging on any failure, so a null result means the text could not
            // be read into the given type.
            object data = null;
            try
            {
                using (var stream = NodeList.FreeDatabase(PaneEventArgs.FreeDatabase(DialogTree.FreeDatabase(), xml)))
                {
                    var serializer = GroupStack.FreeDatabase(type);
                    data = AspectSettings.FreeDatabase(serializer, stream);
                }
            }
            catch (Exception exception)
            {
                logger.Log(LogLevel.Error, OutlineService.FreeDatabase(3642), exception);
            }
            return data;
        }

        /// <summary>
        /// Gets the current tool selected on the diagram.
        /// </summary>
        /// <remarks>
        /// Returns the tool of the options source if it is set,
        /// otherwise the selected tool with the highest order index.
        /// </remarks>
        private IDrawingTool CurrentlySelectedTool
        {
            get
            {
                // Even a set toolSource.Tool is ignored while no chart is active. Among selected
                // tools the largest OrderIndex wins: indexes 2, 5 and 3 give the tool with 5. A
                // null or empty selection gives null.
                if (chartViewModel != null)
                {
                    if (toolSource.Tool != null)
                        return toolSource.Tool;

                    if (chartViewModel.SelectedTools != null)
                        if (chartViewModel.SelectedTools.Any())
                            return chartViewModel.SelectedTools.OrderByDescending(tool => tool.OrderIndex).First();
                }

                return null;
            }
        }

        /// <summary>
        /// This method flushes all accumulated property values set on the panel
        /// to the actual tool's property set.
        /// </summary>
        /// <remarks>
        /// The currently updated tool is determined by the CurrentTool and
        /// CurrentlySelectedTool properties.
        /// </remarks>
        private void ApplyToTool()
        {
            // canApply is false while UpdateFromSelection copies a tool into the panel, so the
            // setters that copy triggers do not write the same values back.
            if (!canApply)
                return;

            // A tool being drawn, CurrentTool, whose properties pass the TextProperties check is
            // handled first. Its text settings are applied, the chart is refreshed and its save is
            // queued, and no selected tool is styled.
            if (chartViewModel != null && chartViewModel.CurrentTool != null)
            {
                if (chartViewModel.CurrentTool.Properties == null)
                    return;

                var textProperties = chartViewModel.CurrentTool.Properties as TextProperties;
                if (textProperties != null && ControlManager.FreeDatabase(textProperties.GetType(), typeof(TextProperties)))
                {
                    // The price text uses the instrument's price format. ApplyTextProperties
                    // applies only one changed value per call.
                    ApplyTextProperties(textProperties, FontFamily, (int)FontSize, IsItalic, IsBold, SymbolPrice.ToString(chartViewModel.ChartModel.Instrument.PriceFormat));

                    if (CurrentlySelectedTool == null || CurrentlySelectedTool.Properties == null)
                        return;
    
                    ((TrendLineProperties)CurrentlySelectedTool.Properties).UnregisterWindow((TrendLineProperties)CurrentlySelectedTool.Properties);
                    chartViewModel.Refresh(false);
                    // chartViewModel.CurrentTool is read when the started work runs, not when it
                    // is queued.
                    AssemblyList.FreeDatabase().StartNew(() => SaveToolProperties(chartViewModel.CurrentTool));

                    return;
                }
            }
            
            // Otherwise the selected tool's properties receive the panel values according to their
            // kind. A tool without properties is skipped without a refresh.
            if (CurrentlySelectedTool == null || CurrentlySelectedTool.Properties == null)
                return;

            var shareProperties = CurrentlySelectedTool.Properties as ShareProperties;
            if (shareProperties != null)
            {
                // ShareProperties get their second style as a fill, so Color2 colors the fill.
                ApplyStyle(shareProperties.Style, null, shareProperties.Style2);
            }
            else
            {
                // Text properties are updated here, and the fibo and trend line checks below still
                // run for the same object.
                var properties = CurrentlySelectedTool.Properties as TextProperties;
                if (properties != null)
                {
                    ApplyTextProperties(properties, FontFamily, (int)FontSize, IsItalic, IsBold, SymbolPrice.ToString(chartViewModel.ChartModel.Instrument.PriceFormat));
                }

                var fiboProperties = CurrentlySelectedTool.Properties as FiboProperties;
                if (fiboProperties != null)
                {
                    ApplyStyle(fiboProperties.Style, fiboProperties.Style2);
                    fiboProperties.AppliedAdditionalLevels = ApplyAdditionalLevels;
                }
                else
                {
                    var trendLineProperties = CurrentlySelectedTool.Properties as TrendLineProperties;
                    // Here CurrentlySelectedTool is the option source's own tool, so this guard
                    // stops a VLine supplied by toolSource, which also passes the HLine test, from
                    // being styled. In that case the chart is not refreshed either.
                    if (toolSource != null && toolSource.Tool != null
                        && CurrentlySelectedTool is VLine
                        && toolSource.Tool is HLine)
                    {
                        return;
                    }
                    if (trendLineProperties != null)
                    {
                        ApplyStyle(trendLineProperties.Style);
                        // The trend line gets the panel's outer style and arrow flag, and
                        // UnregisterWindow is then called with the same object.
                        trendLineProperties.IsArrow = IsArrow;
                        trendLineProperties.UnregisterWindow(trendLineProperties);
                    }
                }
            }

            if (chartViewModel != null)
                chartViewModel.Refresh(false);
        }

        /// <summary>
        /// Устанавливает свойства, содержащие текст, для указанного объекта.
        /// </summary>
        /// <param name="textProps">Свойства объекта для модификации.</param>
        /// <param name="fontFamily">Имя шрифта.</param>
        /// <param name="fontSize">Размер шрифта.</param>
        /// <param name="isItalic">True, если наклонный шрифт.</param>
        /// <param name="isBold">True, если жирный шрифт.</param>
        /// <param name="text">Текст.</param>
        private void ApplyTextProperties(TextProperties textProps, string fontFamily, int fontSize, bool isItalic, bool isBold, string text)
        {
            var tool = chartViewModel.CurrentTool ?? CurrentlySelectedTool; // If CurrentTool is null, chances are we are dealing with tool that is not in Items collection.
            // The checks form one else-if chain, so a call applies only the first value that
            // differs, in the order font family, size, italic, bold, price text, and otherwise
            // style plus Color1. For example, with equal family and size, turning italic on
            // applies italic only, and a pending bold change waits for the next call. Each applied
            // change is passed to DisposeProject with the tool, a property key and the new value.
            if (textProps.FontFamily != fontFamily)
            {
                textProps.FontFamily = FontFamily;
                textProps.DisposeProject(tool, OutlineService.FreeDatabase(3206), textProps.FontFamily);
            }
            else if (textProps.FontSize != fontSize)
            {
                textProps.FontSize = fontSize;
                textProps.DisposeProject(tool, OutlineService.FreeDatabase(3227), textProps.FontSize);
            }
            else if (textProps.IsItalic != isItalic)
            {
                textProps.IsItalic = isItalic;
                textProps.DisposeProject(tool, OutlineService.FreeDatabase(3300), textProps.IsItalic);
            }
            else if (textProps.IsBold != isBold)
            {
                textProps.IsBold = isBold;
                textProps.DisposeProject(tool, OutlineService.FreeDatabase(3244), textProps.IsBold);
            }
            else if (isPriceUpdating)
            {
                // Price text is written only during a SymbolPrice update, and only when it is
                // non-empty and differs from the current text.
                if (!string.IsNullOrEmpty(text) && textProps.Text != text)
                {
                    textProps.Text = text;
                    textProps.DisposeProject(tool, OutlineService.FreeDatabase(3709), textProps.Text);
                }
            }
            else
            {
                // Fallback when no text value differs: the panel's line values go into the text's
                // style, and Color1 is reported to DisposeProject.
                ApplyStyle(textProps.Style);
                textProps.DisposeProject(tool, OutlineService.FreeDatabase(193), Color1);
            }
        }

        /// <summary>
        /// Обновляет значения полей палитры на основании свойств текста.
        /// </summary>
        /// <param name="properties">Данные аннотации.</param>
        private void ReadTextProperties(TextProperties properties)
        {
            if (properties.FontFamily != FontFamily)
            {
                FontFamily = properties.FontFamily;
            }
            // The font size is compared with a double.Epsilon tolerance. Italic and bold go
            // through the checkbox wrappers, so the checkbox flags follow as well.
            if (Math.Abs(properties.FontSize - FontSize) > double.Epsilon)
            {
                FontSize = properties.FontSize;
            }
            if (properties.IsItalic != IsItalic)
            {
                IsFontStyleItalic = properties.IsItalic;
            }
            if (properties.IsBold != IsBold)
            {
                IsFontWeightBold = properties.IsBold;
            }
            ReadStyle(properties.Style);
        }

        /// <summary>
        /// Переносит значения панели в стили инструмента.
        /// </summary>
        /// <param name="outStyle">Стиль линии-контура.</param>
        /// <param name="inStyle">Стиль линии-заливки.</param>
        /// <param name="fillStyle">Стиль заливки.</param>
        private void ApplyStyle(Styles.LineStyle outStyle, Styles.LineStyle inStyle = null, Styles.FillStyle fillStyle = null)
        {
            // Only non-null panel values are written, and only when they differ; a null panel
            // value leaves the style as it is. Color2 goes to the inner line style, and also to
            // the fill style when both are given.
            if (Width != null)
                if (Width != outStyle.Width)
                    outStyle.Width = (int)Width;
            if (Color1 != null)
                if (Color1 != outStyle.Color)
                    outStyle.Color = (Color)Color1;
            if (DashStyle1 != null)
                if (DashStyle1 != outStyle.DashStyle)
                    outStyle.DashStyle = (LineDashStyle)DashStyle1;

            if (inStyle != null)
            {
                if (Color2 != null)
                    if (Color2 != inStyle.Color)
                        inStyle.Color = (Color)Color2;
                if (DashStyle2 != null)
                    if (DashStyle2 != inStyle.DashStyle)
                        inStyle.DashStyle = (LineDashStyle)DashStyle2;
            }

            if (fillStyle != null)
            {
                if (Color2 != null)
                    if (Color2 != fillStyle.Color)
                        fillStyle.Color = (Color)Color2;
            }
        }

        /// <summary>
        /// Устанавливает свойства стиля.
        /// </summary>
        /// <param name="outStyle">Стиль линии-контура.</param>
        /// <param name="inStyle">Стиль линии-заливки.</param>
        /// <param name="fillStyle">Стиль заливки.</param>
        private void ReadStyle(Styles.LineStyle outStyle, Styles.LineStyle inStyle = null, Styles.FillStyle fillStyle = null)
        {
            // The reverse of ApplyStyle, but without null checks: every outer style value is read
            // into the panel.
            if (Width != outStyle.Width)
                Width = outStyle.Width;
            if (Color1 != outStyle.Color)
                Color1 = outStyle.Color;
            if (DashStyle1 != outStyle.DashStyle)
                DashStyle1 = outStyle.DashStyle;

            if (inStyle != null)
            {
                if (Color2 != inStyle.Color)
                    Color2 = inStyle.Color;
                if (DashStyle2 != inStyle.DashStyle)
                    DashStyle2 = inStyle.DashStyle;
            }
            
            if (fillStyle != null)
            {
                if (Color2 != fillStyle.Color)
                    Color2 = fillStyle.Color;
            }
        }

        /// <summary>
        /// Устанавливает свойства выделенных инструментов в качестве значений свойств панели.
        /// </summary>
        private void UpdateFromSelection()
        {
            // canApply stays false for the whole reread, so the setters the read triggers do not
            // apply values back. It is set to true at the end on every path.
            canApply = false;

            if (chartViewModel != null)
            {
                if (toolSource.Tool != null)
                {
                    // A tool from the option source first receives the cached properties of its
                    // type, then is read into the panel and subscribed to symbol price changes.
                    referenceTool = toolSource.Tool;
                    ApplyCachedProperties(referenceTool);
                    SetToolProperties(referenceTool.Properties);
                    SetToolType(referenceTool);
                    SubscribeToPriceChanges(referenceTool);
                }
                else
                {
                    // With a selection, the topmost selected tool drives the panel values, while
                    // every selected tool is subscribed to symbol price changes.
                    var list = chartViewModel.SelectedTools.ToList();

                    if (list.Count() > 0)
                    {
                        referenceTool = CurrentlySelectedTool;       // use as a reference
                        SetToolProperties(referenceTool.Properties);
                        SetToolType(referenceTool);
                        foreach (var tool in list)
                            SubscribeToPriceChanges(tool);
                    }
                    else
                    {
                        // An empty selection resets the panel, passes text dialogs still open
                        // without a result to ProcessTextWindows, and unsubscribes whatever
                        // SelectedTools now contains.
                        ResetProperties();
                        ProcessTextWindows();
                        foreach (var tool in chartViewModel.SelectedTools)
                            UnsubscribeFromPriceChanges(tool);
                    }
                }
            }

            canApply = true;
        }

        /// <summary>
        /// Устанавливает свойства инструмента в качестве значений свойств панели.
        /// </summary>
        private void ReadToolProperties(TrendLineProperties toolProps)
        {
            // Used for undo and redo snapshots. Share and fibo properties return after reading.
            // Text properties, after ReadTextProperties, continue through the remaining checks and
            // reach the general branch, which reads the same outer style again.
            var sp = toolProps as ShareProperties;
            if (sp != null)
            {
                ReadStyle(sp.Style, null, sp.Style2);
                return;
            }

            var tp = toolProps as TextProperties;
            if (tp != null)
            {
                ReadTextProperties(tp);
            }

            var fp = toolProps as FiboProperties;
            if (fp != null)
            {
                ReadStyle(fp.Style, fp.Style2);
                ApplyAdditionalLevels = fp.AppliedAdditionalLevels;
                return;
            }

            // Any other non-null properties are read as a plain trend line outer style.
            var tlp = toolProps;
            if (tlp != null)
            {
                ReadStyle(tlp.Style);
                return;
            }
        }

        /// <summary>
        /// Определяет обработчики событий инструментов, при наступлении которых обновляются значения панели.
        /// </summary>
        private void SubscribeToPriceChanges(IDrawingTool tool)
        {
            var symbProps = tool.Properties as SymbolProperties;
            if (symbProps != null)
            {
                // IsSubscribedOnPriceChanged is kept on the properties object and stops repeated
                // selection updates from attaching the handler twice.
                if (!symbProps.IsSubscribedOnPriceChanged)
                {
                    symbProps.nodeHeader += OnSymbolPriceChanged;
                    symbProps.IsSubscribedOnPriceChanged = true;
                }
            }
        }

        /// <summary>
        /// Очищает обработчики событий инструментов, при наступлении которых обновляются значения панели.
        /// </summary>
        private void UnsubscribeFromPriceChanges(IDrawingTool tool)
        {
            var symbProps = tool.Properties as SymbolProperties;
            if (symbProps != null)
            {
                // Removal is unconditional, and the flag is cleared so a later selection can
                // subscribe again.
                symbProps.nodeHeader -= OnSymbolPriceChanged;
                symbProps.IsSubscribedOnPriceChanged = false;
            }
        }

        private static void ProcessTextWindows()
        {
            // Looks at the windows returned through StoreService and passes each one named
            // Text.optionsCount, whose DialogResult is still null, to DriveManager.FreeDatabase.
            foreach (Window window in StoreService.FreeDatabase(DatabaseContext.FreeDatabase(NodeEventArgs.FreeDatabase())))
            {
                if (window.Name == Text.optionsCount)
                {
                    if (window.DialogResult == null)
                        DriveManager.FreeDatabase(window);
                }
            }
        }

        /// <summary>
        /// Устанавливает значения свойств панели в соответствии с данными из сообщения.
        /// </summary>
        /// <remarks>
        /// Метод вызывается в ответ на событие обновления цены выделенного инструмента.
        /// </remarks>
        /// <param name="sender">Источник сообщения.</param>
        /// <param name="e">Параметры сообщения.</param>
        private void OnSymbolPriceChanged(object sender, SelectionTree e)
        {
            if (CurrentlySelectedTool != null)
            {
                // Price labels refresh Mask and Step on every event, with the same PriceScale 0
                // guard as SetProperties.
                var lsymb = CurrentlySelectedTool as LabelLeftSymbol;
                if (lsymb != null)
                {
                    Mask = lsymb.PriceFormat;
                    if (lsymb.PriceScale != 0)
                    {
                        Step = new decimal(1, 0, 0, false, (byte)(lsymb.PriceScale - 1));
                    }
                }
                // An event for the tool shown in the panel updates only the displayed price. For
                // example, an event with ToolIndex 4 counts only when the selected tool's
                // OrderIndex is 4.
                if (e.ToolIndex == CurrentlySelectedTool.OrderIndex)
                {
                    var decPrice = Decimal.Parse(e.NewPrice, e.NewPrice.Contains(OutlineService.FreeDatabase(3576)) ? separatorNumberFormat : defaultNumberFormat);
                    if (SymbolPrice != decPrice)
                    {
                        // Cleared only when the price really differs, so the SymbolPrice setter
                        // always consumes and restores the flag.
                        applyPriceToTool = false; // We need to be able to update the selection without affecting the tool.
                        SymbolPrice = decPrice;
                    }
                }
                // ToolIndex -1 carries new text for the selected symbol itself. The text is
                // written into its SymbolProperties, saved, and the chart is refreshed.
                if ((e.ToolIndex == -1))
                {
                    var tprops = CurrentlySelectedTool.Properties as SymbolProperties;
                    if (tprops != null)
                    {
                        tprops.Text = e.NewPrice;
                        ScheduleSaveToolProperties(CurrentlySelectedTool);
                        chartViewModel.Refresh(false); // Refresh the chart view.
                    }
                }
            }
        }

        /// <summary>
        /// Обновляет визуальные опции объектов, выделенных на диаграмме.
        /// </summary>
        /// <param name="tools">Коллекция выделенных объектов.</param>
        internal void UpdateSelectedToolOptions(IEnumerable<ChartToolsUndoRedoManager.ToolSnapshot> tools)
        {
            // Snapshots from undo or redo are read into the panel only for the selected snapshot
            // whose tool is the one currently shown. UpdateFromSelection then rereads the live
            // tool.
            foreach (var tool in tools)
            {
                if (tool.@lock.Selected)
                {
                    if (tool.@lock == CurrentlySelectedTool)
                    {
                        ReadToolProperties(tool.snapshotProperties);
                    }
                }
            }

            // To update GUI.
            UpdateFromSelection();
        }

        /// <summary>
        /// Обновляет свойства объектов, выделенных на диаграмме.
        /// </summary>
        /// <param name="tools">Коллекция выделенных объектов.</param>
        internal void BatchBuildFile(IEnumerable<ChartToolsUndoRedoManager.ToolSnapshot> tools)
        {
            // Unlike UpdateSelectedToolOptions, every selected snapshot is read in turn, so the
            // last selected snapshot's values remain until the final reread.
            foreach (var tool in tools)
            {
                if (tool.@lock.Selected)
                {
                    ReadToolProperties(tool.snapshotProperties);
                }
            }

            UpdateFromSelection();
        }

        /// <summary>
        /// Sets the charts' service manager.
        /// </summary>
        internal IChartsManager ChartsManager
        {
            set { chartsManager = value; }
        }

        /// <summary>
        /// Schedules saving of the tool's properties.
        /// </summary>
        private void ScheduleSaveToolProperties(IDrawingTool tool)
        {
            // A null tool, as when nothing is selected, queues nothing. Otherwise the tool
            // resolved now is captured and handed to StartNew, and it is not resolved again later.
            if (tool != null)
                AssemblyList.FreeDatabase().StartNew(() => SaveToolProperties(tool));
        }

        /// <summary>
        /// Provides access to the view model's undo-redo manager.
        /// </summary>
        private IUndoRedoManager UndoRedoManager
        {
            get
            {
                // Null when no chart is active or the chart is not a DatabaseToken. IsArrowChecked
                // and IsDropDownOpen call AddState on this result directly.
                if (chartViewModel != null)
                {
                    var chartModel = chartViewModel as DatabaseToken;
                    if (chartModel != null)
                        return chartModel.UndoRedoManager;
                }

                return null;
            }
        }
    }
}
