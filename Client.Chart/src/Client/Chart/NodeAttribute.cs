/*
 * Wraps an attached drawing tool as a chart item: every render, range and mouse call is forwarded
 * to the tool's body renderer and then its header renderer. When no tool is attached, the calls
 * fall back to the shared no-op renderer `PackageSettings.reasonLength` or to default values.
 * `CloseBitmap` attaches a tool by first detaching any previous one through `LoadGroup`, then
 * subscribing to its status and renderer-change events and pointing the two axis wrappers at its
 * axis renderers. A `Removed` or `OpenRequested` status from the tool triggers the same detach.
 * `FileOptions` and `ControlResolver` form a separate chart item that draws a horizontal line at
 * the opposite-side price (bid or ask) and supplies a matching y-axis renderer.
 */
using System;
using System.ComponentModel;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.MarketData;

using System.Windows;
using System.Windows.Media;

namespace Client.Chart
{
    /// <summary>
    /// Serves as its own body renderer. Its change event re-raises the attached tool's body and
    /// header renderer change events.
    /// </summary>
    public class NodeAttribute : IChartItem, IRenderItem, IChartItemRenderer, INotifyPropertyChanged
    {
        #region Private Members

        /// <summary>
        /// Created once, so callers that hold `XAxisRenderer` or `YAxisRenderer` keep the same
        /// object across attach and detach; only their inner `Renderer` is swapped.
        /// </summary>
        readonly ProcessEventArgs xAxisRenderer;
        readonly ProcessEventArgs yAxisRenderer;

        /// <summary>
        /// When set, its Period and Instrument are copied into a newly attached tool by
        /// `CloneProject`. `PrintDevice` also copies this reference into `childLog`.
        /// </summary>
        protected DatabaseToken @lock;
        /// <summary>
        /// If non-null when the tool reports `Removed`, the tool's `ChartTool` is added to this
        /// object's `ChartModel` before detaching.
        /// </summary>
        protected DatabaseToken childLog;

        /// <summary>
        /// The attached tool. When it is null, the proxies return `PackageSettings.reasonLength`,
        /// `DoubleRange.versionList` or false.
        /// </summary>
        protected IDrawingTool rootCaption;
        #endregion

        #region Внутренние свойства

        /// <summary>
        /// May return null when no tool is attached.
        /// </summary>
        internal IDrawingTool Tool
        {
            get { return rootCaption; }
        }

        #endregion

        #region Конструкторы
        /// <summary>
        /// Both wrappers receive this instance, and their `Renderer` stays null until `CloseBitmap`
        /// is given a tool.
        /// </summary>
        public NodeAttribute()
        {
            xAxisRenderer = new ProcessEventArgs(this);
            yAxisRenderer = new ProcessEventArgs(this);
        }
        #endregion

        #region Свойства
        public IChartItemRenderer BodyRenderer
        {
            get { return this; }
        }

        /// <summary>
        /// Falls back to the shared no-op renderer, so callers never receive null.
        /// </summary>
        public IChartItemRenderer HeaderRenderer
        {
            get
            {
                if (rootCaption != null)
                    return rootCaption.HeaderRenderer;
                return PackageSettings.reasonLength;
            }
        }

        public IChartItemRenderer XAxisRenderer
        {
            get { return xAxisRenderer; }
        }

        public IChartItemRenderer YAxisRenderer
        {
            get { return yAxisRenderer; }
        }

        /// <summary>
        /// The three indicator renderers use the same pattern and are virtual so derived items can
        /// supply their own.
        /// </summary>
        public virtual IChartItemRenderer IndicatorBodyRenderer 
        {
            get
            {
                if (rootCaption != null)
                    return rootCaption.IndicatorBodyRenderer;
                return PackageSettings.reasonLength;
            }
        }

        public virtual IChartItemRenderer IndicatorHeaderRenderer
        {
            get
            {
                if (rootCaption != null)
                    return rootCaption.IndicatorHeaderRenderer;
                return PackageSettings.reasonLength;
            }
        }

        public virtual IChartItemRenderer IndicatorYAxisRenderer
        {
            get
            {
                if (rootCaption != null)
                    return rootCaption.IndicatorYAxisRenderer;
                return PackageSettings.reasonLength;
            }
        }

        #endregion

        #region Методы

        #region Установка связи с другими индикаторами

        /// <summary>
        /// Attaches a tool, or only detaches when `tool` is null. The current tool always goes
        /// through `LoadGroup` first, even when it is the same instance being passed in, so its
        /// handlers are removed before new ones are added.
        /// </summary>
        public void CloseBitmap(IDrawingTool tool)
        {
            if (rootCaption != null)            
                LoadGroup();
            if (tool != null)
            {
                rootCaption = tool;
                // Subscribes to status changes so that `ListGroup` can detach when the tool is
                // removed or an open is requested.
                rootCaption.propStore += ListGroup;
                rootCaption.BodyRenderer.versionList += OnRendererChanged;
                rootCaption.HeaderRenderer.versionList += OnRendererChanged;
                xAxisRenderer.Renderer = rootCaption.XAxisRenderer;
                yAxisRenderer.Renderer = rootCaption.YAxisRenderer;
                // Runs after the wiring so the period and instrument are copied onto the fully
                // attached tool.
                CloneProject();
            }

            // The property name comes from `OutlineService.FreeDatabase(3567)`. `LoadGroup` raises
            // the same name, so listeners see both attach and detach.
            OnPropertyChanged(OutlineService.FreeDatabase(3567));
        }

        #endregion

        /// <summary>
        /// Only clears the reference. Unlike `LoadGroup`, it raises no events and leaves the axis
        /// wrappers unchanged.
        /// </summary>
        public void CleanPage()
        {
            rootCaption = null;
        }

        protected virtual void CloneProject()
        { 
            //Берем период и инструмент из ведущего инструмента
            if (@lock != null)
            {
                if (rootCaption != null)
                {
                    rootCaption.Period = @lock.Period;
                    rootCaption.Instrument = @lock.Instrument;
                }
            }
        }

        /// <summary>
        /// Requires `rootCaption` to be non-null, because it is dereferenced straight away; every
        /// caller checks this first. The handlers removed here mirror the ones `CloseBitmap` adds.
        /// </summary>
        protected virtual void LoadGroup()
        {
            rootCaption.propStore -= ListGroup;
            rootCaption.BodyRenderer.versionList -= OnRendererChanged;
            rootCaption.HeaderRenderer.versionList -= OnRendererChanged;
            // The tool is passed to `DialogSerializer.FreeDatabase` while the reference is still
            // held, before it is cleared.
            DialogSerializer.FreeDatabase(rootCaption);
            rootCaption = null;

            // Raises the change event with this item as sender, then the property change, both
            // after `rootCaption` is null.
            OnChanged(EventArgs.Empty);
            OnPropertyChanged(OutlineService.FreeDatabase(3567));

            xAxisRenderer.Renderer=null;
            yAxisRenderer.Renderer=null;

            // The wrappers' `Renderer` is cleared before `CloseMemory` is called on them.
            xAxisRenderer.CloseMemory();
            yAxisRenderer.CloseMemory();
        }

        /// <summary>
        /// Reacts only while a tool is attached.
        /// </summary>
        protected virtual void ListGroup(object sender, ToolStatusEventArgs e)
        {
            if (e.Status == ToolStatus.Removed && rootCaption != null)
            {
                //Проверяем привязаны ли мы к панели
                if (childLog != null)
                {
                    // Before handing it back, `ToggleDeployment` and `ViewPath` are called on the
                    // tool. Its `ChartTool` is then added to the chart model of `childLog`, and
                    // only after that is it detached.
                    rootCaption.ToggleDeployment();
                    rootCaption.ViewPath();

                    var tool = rootCaption.ChartTool;
                    childLog.ChartModel.AddTool(tool);
                }

                LoadGroup();
            }
            // After the `Removed` branch `rootCaption` is null, so this check fails and the tool
            // is never detached twice for one event.
            if (e.Status == ToolStatus.OpenRequested && rootCaption != null)
            {
                LoadGroup();
            }
        }

		#endregion

        #region Позиция
        /// <summary>
        /// `XPos` and `YPos` are both fixed at 0.
        /// </summary>
        public double XPos
        {
            get
            {
                return 0;
            }
        }

        public double YPos
        {
            get
            {
                return 0;
            }
        }
        #endregion
        #region Отрисовка и взаимодействие

        /// <summary>
        /// Forwards to the body renderer only. Without a tool it returns `DoubleRange.versionList`,
        /// the same value the no-op renderer gives.
        /// </summary>
        public DoubleRange ReplaceProject(DoubleRange value)
        {
            if (rootCaption != null)
            {
                return rootCaption.BodyRenderer.ReplaceProject(value);
            }
					 
            return DoubleRange.versionList;
        }

        public DoubleRange DisconnectPartition(DoubleRange value)
        {
            if (rootCaption != null)
            {
                return rootCaption.BodyRenderer.DisconnectPartition(value);
            }
            return DoubleRange.versionList;
        }

        /// <summary>
        /// Draws the body and then the header on the same surface with the same rectangles; with no
        /// tool, nothing is drawn.
        /// </summary>
        public void HideDrive(System.Windows.Rect drawRect, System.Windows.Rect renderRect, IChartDrawingSurface context)
        {
            if (rootCaption != null)
            {
                rootCaption.BodyRenderer.HideDrive(drawRect, renderRect, context);
                rootCaption.HeaderRenderer.HideDrive(drawRect, renderRect, context);
            }
        }

        /// <summary>
        /// The body renderer gets the first chance, and the header is asked only when the body
        /// returns false. The other mouse handlers below follow the same order.
        /// </summary>
        public bool UncheckEmulator(PathProvider target, ChartMouseEvent args)
        {
            if (rootCaption != null)
            {
                if (rootCaption.BodyRenderer.UncheckEmulator(target, args))
                    return true;
                return rootCaption.HeaderRenderer.UncheckEmulator(target, args);
            }
            return false;
        }

        public bool HideSolution(PathProvider target, ChartMouseEvent args)
        {
            if (rootCaption != null)
            {
                // The short-circuiting `||` gives the same body-then-header order as the if-return
                // form used elsewhere.
                return rootCaption.BodyRenderer.HideSolution(target, args) || rootCaption.HeaderRenderer.HideSolution(target, args);
            }
            return false;
        }

        public virtual bool PrintDevice(PathProvider target, ChartMouseEvent args)
        {
            if (rootCaption != null)
            {
                //Если есть ведущий инструмент, то присоединяемся к его панели
                if (@lock != null)
                {
                    childLog = @lock;
                }

                if (rootCaption.BodyRenderer.PrintDevice(target, args))
                    return true;
                return rootCaption.HeaderRenderer.PrintDevice(target, args);
            }
            return false;
        }

        public virtual bool ConnectAddin(PathProvider target, ChartMouseEvent args)
        {
            if (rootCaption != null)
            {
                if (rootCaption.BodyRenderer.ConnectAddin(target, args))
                    return true;
                return rootCaption.HeaderRenderer.ConnectAddin(target, args);
            }
            return false;
        }

        public bool ConnectTemplate(PathProvider target, ChartMouseEvent args)
        {
            if (rootCaption != null)
            {
                if (rootCaption.BodyRenderer.ConnectTemplate(target, args))
                    return true;
                return rootCaption.HeaderRenderer.ConnectTemplate(target, args);
            }
            return false;
        }

        /// <summary>
        /// `ChangeServer` and `SplitImage` ignore key events and always report them as unhandled.
        /// </summary>
        public bool ChangeServer(PathProvider target, ChartKeyEvent args)
        {
            return false;
        }

        public bool SplitImage(PathProvider target, ChartKeyEvent args)
        {
            return false;
        }

        #endregion

        #region Размещение

        /// <summary>
        /// Lock-free subscription: it reads the current delegate and builds the combined one, and
        /// `CompareExchange` stores it only if the field has not changed meanwhile. If it has, the
        /// loop retries with the newer value, so concurrent subscribers are not lost.
        /// </summary>
        public event EventHandler versionList
        {
            add
            {
                EventHandler handler = changed;
                EventHandler eventHandler;
                do
                {
                    eventHandler = handler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref changed, value2, eventHandler);
                }
                while (handler != eventHandler);
            }
            remove
            {
                EventHandler handler = changed;
                EventHandler eventHandler;
                do
                {
                    eventHandler = handler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref changed, value2, eventHandler);
                }
                while (handler != eventHandler);
            }
        }

        /// <summary>
        /// Returns empty values for position and grid step; this item has no layout of its own.
        /// </summary>
        public Int32Rect Position
        {
            get { return Int32Rect.Empty; }
        }

        public Size GridStep
        {
            get { return Size.Empty; }
        }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Uses the same compare-and-retry loop as `versionList`.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler eventHandler = propertyChanged;
                PropertyChangedEventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                PropertyChangedEventHandler eventHandler = propertyChanged;
                PropertyChangedEventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        #region Private Members
        /// <summary>
        /// Backing field for `versionList`, raised by `OnChanged` and `OnRendererChanged`.
        /// </summary>
        private System.EventHandler changed;

        private void OnChanged(EventArgs e)
        {
            // Copied to a local first, so a concurrent unsubscribe between the null check and the
            // call cannot cause a null invocation.
            EventHandler handler = changed;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Keeps the original renderer as sender rather than this item.
        /// </summary>
        private void OnRendererChanged(object sender, EventArgs e)
        {
            EventHandler handler = changed;
            if (handler != null)
                handler(sender, e);
        }

        private PropertyChangedEventHandler propertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #endregion
    }

    #region Вспомогательные классы
    /// <summary>
    /// A renderer that does nothing: ranges come back as `DoubleRange.versionList`, drawing is
    /// empty and every input call returns false. A single shared instance, `reasonLength`, is the
    /// fallback everywhere in this file, and its members are virtual so subclasses override only
    /// what they draw.
    /// </summary>
    internal class PackageSettings : IChartItemRenderer
    {
        public static readonly PackageSettings reasonLength = new PackageSettings();

        public virtual DoubleRange ReplaceProject(DoubleRange value)
        {
            return DoubleRange.versionList;
        }

        public virtual DoubleRange DisconnectPartition(DoubleRange value)
        {
            return DoubleRange.versionList;
        }

        public virtual void HideDrive(Rect drawRect, Rect renderRect, IChartDrawingSurface context)
        {
        }

        public virtual bool UncheckEmulator(PathProvider target, ChartMouseEvent args)
        {
            return false;
        }

        public virtual bool HideSolution(PathProvider target, ChartMouseEvent args)
        {
            return false;
        }

        public virtual bool PrintDevice(PathProvider target, ChartMouseEvent args)
        {
            return false;
        }

        public virtual bool ConnectAddin(PathProvider target, ChartMouseEvent args)
        {
            return false;
        }

        public virtual bool ConnectTemplate(PathProvider target, ChartMouseEvent args)
        {
            return false;
        }

        public virtual bool ChangeServer(PathProvider target, ChartKeyEvent args)
        {
            return false;
        }

        public virtual bool SplitImage(PathProvider target, ChartKeyEvent args)
        {
            return false;
        }

        public event EventHandler versionList
        {
            add
            {
                EventHandler handler = changed;
                EventHandler eventHandler;
                do
                {
                    eventHandler = handler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref changed, value2, eventHandler);
                }
                while (handler != eventHandler);
            }
            remove
            {
                EventHandler handler = changed;
                EventHandler eventHandler;
                do
                {
                    eventHandler = handler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref changed, value2, eventHandler);
                }
                while (handler != eventHandler);
            }
        }

        /// <summary>
        /// Lets subclasses raise `versionList`, because the backing field is private.
        /// </summary>
        protected void TestToolbox(EventArgs e)
        {
            EventHandler handler = changed;
            if (handler != null)
                handler(this, e);
        }

        #region Private Members
        private System.EventHandler changed; 
        #endregion
    }

    /// <summary>
    /// Body renderer that draws a horizontal line across the chart at the price opposite the
    /// chart's price type.
    /// </summary>
    sealed class FileOptions : PackageSettings
    {
        readonly CurrentPriceAxisRenderer ratesRendererVAxis;
        readonly IChartViewModel viewModel;
        readonly LineStyle bidLineStyle = new LineStyle();
        readonly LineStyle askLineStyle = new LineStyle();
        readonly FillStyle priceFillStyle = new FillStyle();

        /// <summary>
        /// The bid line colour depends on the colour scheme: Dark uses `FindBookmark(true)`, any
        /// other scheme uses `FindBookmark(true, false)`. The ask colour is the same in every
        /// scheme.
        /// </summary>
        public FileOptions(IChartViewModel chartViewModel,IChartStyle style)
        {
            viewModel = chartViewModel;
            ratesRendererVAxis = new CurrentPriceAxisRenderer(chartViewModel.ChartModel, style, true){ OffsetPriceRectangle = true };
            bidLineStyle.Color = chartViewModel.Style.ColorSchemeName == ThemeManager.ColorSchemeName.Dark ? ControlResolver.FindBookmark(true) : ControlResolver.FindBookmark(true, false);
            askLineStyle.Color = ControlResolver.FindBookmark(false);
        }

        /// <summary>
        /// Example: with `PriceType.Ask` this returns the instrument's bid price; with any other
        /// price type it returns the ask price.
        /// </summary>
        double LastOppositePrice
        {
            get { return viewModel.PriceType == PriceType.Ask ? viewModel.ChartModel.Instrument.Bid.Price : viewModel.ChartModel.Instrument.Ask.Price; }
        }

        /// <summary>
        /// Chooses the bid style when the chart shows Ask and the ask style otherwise, matching
        /// `LastOppositePrice`.
        /// </summary>
        LineStyle LastOppositePriceStyle
        {
            get { return viewModel.PriceType == PriceType.Ask ? bidLineStyle : askLineStyle; }
        }

        /// <summary>
        /// Resets `PriceLineStyle` on every read, so a change of `PriceType` shows up on the axis
        /// the next time it is fetched.
        /// </summary>
        public CurrentPriceAxisRenderer RatesRendererVAxis
        {
            get
            {
                ratesRendererVAxis.Style.PriceLineStyle = LastOppositePriceStyle;
                return ratesRendererVAxis;
            }
        }

        /// <summary>
        /// Ignores `renderRect`. It sets the line style, aligns the fill colour and draws the line
        /// at `LastOppositePrice`, using two values that `DomainStack` and `StubFactory` derive
        /// from `drawRect`.
        /// </summary>
        public override void HideDrive(Rect drawRect, Rect renderRect, IChartDrawingSurface context)
        {
            context.SetDrawingTools(LastOppositePriceStyle, false);

            var color = priceFillStyle.Color;

            // The fill colour is reassigned from the line colour only when
            // `ReferenceEventArgs.FreeDatabase` returns false for the current fill colour and the
            // line colour.
            if (!ReferenceEventArgs.FreeDatabase(ref color, LastOppositePriceStyle.Color))
            {
                priceFillStyle.Color = LastOppositePriceStyle.Color;
            }

            context.SetDrawingTools(priceFillStyle, false);

            context.DrawHorizontalLine(LastOppositePrice, DomainStack.FreeDatabase(ref drawRect), StubFactory.FreeDatabase(ref drawRect));
        }
    }

    #endregion

    /// <summary>
    /// Base chart item in which every renderer is the shared no-op one; subclasses override only
    /// the renderers they actually draw.
    /// </summary>
    public class ControlTree : IChartItem
    {
        public virtual IChartItemRenderer BodyRenderer
        {
            get
            {
                return PackageSettings.reasonLength;
            }
        }

        public virtual IChartItemRenderer HeaderRenderer
        {
            get
            {
                return PackageSettings.reasonLength;
            }
        }

        public virtual IChartItemRenderer XAxisRenderer
        {
            get
            {
                return PackageSettings.reasonLength;
            }
        }

        public virtual IChartItemRenderer YAxisRenderer
        {
            get
            {
                return PackageSettings.reasonLength;
            }
        }

        public virtual IChartItemRenderer IndicatorBodyRenderer
        {
            get
            {
                return PackageSettings.reasonLength;
            }
        }

        public virtual IChartItemRenderer IndicatorHeaderRenderer
        {
            get
            {
                return PackageSettings.reasonLength;
            }
        }

        public virtual IChartItemRenderer IndicatorYAxisRenderer
        {
            get
            {
                return PackageSettings.reasonLength;
            }
        }
    }

    /// <summary>
    /// Overrides only the body and y-axis renderers; the x-axis, header and indicator renderers
    /// stay no-op.
    /// </summary>
    public sealed class ControlResolver : ControlTree
    {
        public const string fontID = "#537198";
        public const string outputSet = "#922e32";
        public const string syncObjectInstance = "#721518";

        readonly FileOptions ratesRenderer;

        /// <summary>
        /// Everything drawn comes from the one `FileOptions`, which is built from the view model
        /// and style.
        /// </summary>
        public ControlResolver(IChartViewModel chartViewModel,IChartStyle style)
        {
            ratesRenderer = new FileOptions(chartViewModel,style);
        }

        public override IChartItemRenderer BodyRenderer
        {
            get { return ratesRenderer; }
        }

        public override IChartItemRenderer YAxisRenderer
        {
            // Falls back to the no-op renderer only if `RatesRendererVAxis` returns null.
            get { return (IChartItemRenderer)ratesRenderer.RatesRendererVAxis ?? PackageSettings.reasonLength; }
        }

        /// <summary>
        /// For a bid, `isDarkScheme` chooses between resource ids 5701 and 5716; for an ask,
        /// `isDarkScheme` is ignored and 5731 is used. Each id goes through
        /// `OutlineService.FreeDatabase`, the result is passed to `DeploymentSite.FreeDatabase`,
        /// and that is cast to `Color`, so a non-`Color` result throws at the cast.
        /// </summary>
        public static Color FindBookmark(bool isBid, bool isDarkScheme = true)
        {
            if (isBid)
            {
                if (!isDarkScheme)
                    return (Color) DeploymentSite.FreeDatabase(OutlineService.FreeDatabase(5701));
                return (Color)DeploymentSite.FreeDatabase(OutlineService.FreeDatabase(5716));
            }
            return (Color)DeploymentSite.FreeDatabase(OutlineService.FreeDatabase(5731));
        }
    }
}
