/*
 * Defines the chart view properties as an abstract view model, with an implementation that writes
 * each one through to a ChartViewState and raises PropertyChanged. Alongside it are an event-args
 * type carrying a position id, an item that holds a chart view model and picks a drawing tool by
 * type name, and StoreToken, which fades new indicators in on a timer. DriveInfo draws and
 * hit-tests all of a chart's items as one: drawing walks them in list order, and input goes from
 * the last item back until one takes it. A Ctrl+left press on a selected tool in PrintDevice
 * stores that tool for the next ConnectAddin call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarsaVik.Client.Chart;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Client.Chart;
using Client.Contracts;

namespace Client.Chart
{
    /// <summary>
    /// Declares the property contract only; ActionTree below implements it over a ChartViewState.
    /// </summary>
    public abstract class MethodTable : GarsaVik.Client.ViewModel.ViewModelBase, IChartViewProperties
    {
        public abstract string Caption { get; set; }

        public abstract double ScaleX { get; set; }

        public abstract double ScaleY { get; set; }

        public abstract double ShiftX { get; set; }

        public abstract double ShiftY { get; set; }

        public abstract bool ScaleInitialized { get; set; }

        public abstract bool Autoscale { get; set; }

        public abstract bool Autoscroll { get; set; }

        public abstract bool EndShift { get; set; }

        public abstract bool ShowPositions { get; set; }

        public abstract bool ShowPositionsHistory { get; set; }

        public abstract bool ShowVolumes { get; set; }

        public abstract bool ShowAskBidPrice { get; set; }

        public abstract bool ShowDays { get; set; }

        public abstract double EndMarkerPos { get; set; }

        public abstract int GridStyle { get; set; }

        public abstract RatesDrawStyle RatesDrawStyle { get; set; }
        public abstract double [] SectionsRelativeHeights { get; set; }
        public abstract bool ShowTradeSystemsPositions { get; set; }
        public abstract bool ShowIPammStoploss { get; set; }
        public abstract bool ShowTradeSystemsManagement { get; set; }
    }

    /// <summary>
    /// Every setter writes the value into the wrapped ChartViewState first and then raises
    /// PropertyChanged with the property's name, so a listener that reads the property back sees
    /// the new value. The event fires on each set, even when the value is unchanged. Getters read
    /// the state directly, so changes made to the state object by other code raise no event here.
    /// </summary>
    public sealed class ActionTree : MethodTable
    {
        /// <summary>
        /// Set once in the constructor and read by every property, so two ActionTree instances over
        /// the same state share all values.
        /// </summary>
        private readonly ChartViewState state;
        private bool chartViewStateEnabled;

        public ActionTree(ChartViewState state)
        {
            this.state = state;
        }

        public ChartViewState State
        {
            get { return state; }
        }

        public override string Caption
        {
            get { return State.Caption; }
            set
            {
                State.Caption = value;
                OnPropertyChanged("Caption");
            }
        }

        public override double ScaleX
        {
            get { return State.ScaleX; }
            set
            {
                State.ScaleX = value;
                OnPropertyChanged("ScaleX");
            }
        }

        public override double ScaleY
        {
            get { return State.ScaleY; }
            set
            {
                State.ScaleY = value;
                OnPropertyChanged("ScaleY");
            }
        }

        public override double ShiftX
        {
            get { return State.ShiftX; }
            set
            {
                State.ShiftX = value;
                OnPropertyChanged("ShiftX");
            }
        }

        public override double ShiftY
        {
            get { return State.ShiftY; }
            set
            {
                State.ShiftY = value;
                OnPropertyChanged("ShiftY");
            }
        }

        public override bool ScaleInitialized
        {
            get { return State.ScaleInitialized; }
            set
            {
                State.ScaleInitialized = value;
                OnPropertyChanged("ScaleInitialized");
            }
        }

        public override bool Autoscale
        {
            get { return State.Autoscale; }
            set
            {
                State.Autoscale = value;
                OnPropertyChanged("Autoscale");
            }
        }

        public override bool Autoscroll
        {
            get { return State.Autoscroll; }
            set
            {
                State.Autoscroll = value;
                OnPropertyChanged("Autoscroll");
            }
        }

        public override bool EndShift
        {
            get { return State.EndShift; }
            set
            {
                State.EndShift = value;
                OnPropertyChanged("EndShift");
            }
        }
        
        public override bool ShowPositions
        {
            get { return State.ShowPositions; }
            set
            {
                State.ShowPositions = value;
                OnPropertyChanged("ShowPositions");
            }
        }

        public override bool ShowPositionsHistory
        {
            get { return State.ShowPositionsHistory; }
            set
            {
                State.ShowPositionsHistory = value;
                OnPropertyChanged("ShowPositionsHistory");
            }
        }

        public override bool ShowIPammStoploss
        {
            get { return State.ShowIPammStoploss; }
            set
            {
                State.ShowIPammStoploss = value;
                OnPropertyChanged("ShowIPammStoploss");
            }
        }

        public override bool ShowTradeSystemsPositions
        {
            get { return State.ShowTradeSystemsPositions; }
            set
            {
                State.ShowTradeSystemsPositions = value;
                OnPropertyChanged("ShowTradeSystemsPositions");
            }
        }

        public override bool ShowTradeSystemsManagement
        {
            get { return State.ShowTradeSystemsManagement; }
            set
            {
                State.ShowTradeSystemsManagement = value;
                OnPropertyChanged("ShowTradeSystemsManagement");
            }
        }

        /// <summary>
        /// Показывать или нет объемы
        /// </summary>
        public override bool ShowVolumes
        {
            get { return (State.ShowVolumes); }
            set
            {
                State.ShowVolumes = value;
                OnPropertyChanged("ShowVolumes");
            }
        }

        /// <summary>
        /// Показывать или нет Ask/Bid
        /// </summary>
        public override bool ShowAskBidPrice
        {
            get { return (State.ShowAskBidPrice); }
            set
            {
                State.ShowAskBidPrice = value;
                OnPropertyChanged("ShowAskBidPrice");
            }
        }

        /// <summary>
        /// Показывать или нет дни недели
        /// </summary>
        public override bool ShowDays
        {
            get { return (State.ShowDays); }
            set
            {
                State.ShowDays = value;
                OnPropertyChanged("ShowDays");
            }
        }


        /// <summary>
        /// Положение маркера последних котировок
        /// </summary>
        public override double EndMarkerPos
        {
            get { return (State.EndMarkerPos); }
            set
            {
                State.EndMarkerPos = value;
                OnPropertyChanged("EndMarkerPos");
            }
        }

        public override int GridStyle
        {
            get { return State.GridStyle; }
            set
            {
                State.GridStyle = value;
                OnPropertyChanged("GridStyle");
            }
        }

        /// <summary>
        /// Стиль рисования графика котировок (бары/свечи)
        /// </summary>
        public override RatesDrawStyle RatesDrawStyle
        {
            // The state stores the style as an int. It is cast to the enum on read and back on
            // write, so an int with no matching member comes back as an unnamed enum value rather
            // than an error.
            get { return (RatesDrawStyle)State.RatesDrawStyle; }
            set
            {
                State.RatesDrawStyle = (int)value;
                OnPropertyChanged("RatesDrawStyle");
            }
        }

        ///<summary>
        /// Пропорции графиков во вьюпоите. Сохраняются.
        ///</summary>
        public override double[] SectionsRelativeHeights
        {
            get { return State.SectionsRelativeHeights; }
            set
            {
                State.SectionsRelativeHeights = value;
                OnPropertyChanged("SectionsRelativeHeights");
            }
        }
    }

    /// <summary>
    /// Event arguments whose three values are fixed at construction; each public field is also
    /// exposed under a second name: guid as PositionId, index as AdditionalPositionId and isTool as
    /// IsPositionSection.
    /// </summary>
    public sealed class ComponentService : EventArgs
    {
        public readonly Guid guid;
        public readonly int? index;
        public readonly bool isTool;
        public Guid PositionId => guid;
        public int? AdditionalPositionId => index;
        public bool IsPositionSection => isTool;

        public ComponentService(Guid guid, int? index, bool isTool)
        {
            this.guid = guid;
            this.index = index;
            this.isTool = isTool;
        }
    }

    public sealed class DeploymentSet : NodeAttribute
    {
        public DeploymentSet()
        {
        }

        public IChartViewModel ChartViewModel
        {
            // Reads the @lock field that GenerateGroup sets.
            get { return @lock; }
        }

        public void GenerateGroup(IChartViewModel chartViewModel)
        {
            // The view model must be a DatabaseToken or the cast throws InvalidCastException;
            // CloneProject runs only after the field holds the new model.
            @lock = (DatabaseToken)chartViewModel;
            CloneProject();
        }

        public void NavigateGroup(string caption)
        {
            // A null or empty caption skips type lookup; for example "" leads straight to
            // CloseBitmap(null).
            if (string.IsNullOrEmpty(caption))
            {
                CloseBitmap(null);
                return;
            }
            // Type.GetType finds a bare type name only in the calling assembly or mscorlib; other
            // types need an assembly-qualified name, otherwise null comes back.
            Type type = Type.GetType(caption);
            // An unknown type name, or a type that is not a IDrawingTool, leaves the current
            // state unchanged.
            if (type != null)
            {
                // Activator.CreateInstance needs a public parameterless constructor and throws
                // when the type has none; each call builds a new tool instance.
                IDrawingTool state = Activator.CreateInstance(type) as IDrawingTool;
                if (state != null)
                {
                    CloseBitmap(state);
                }
            }
        }
    }

    /// <summary>
    /// Элементы графика.
    /// </summary>
    internal sealed class StoreToken : ControlTree
    {
        /// <summary>
        /// Chart model that supplies both the indicators and the frame width.
        /// </summary>
        private readonly DatabaseToken baseToken;
        /// <summary>
        /// Built once with this item and returned as BodyRenderer, so the body renderer stays the
        /// same object for the life of the item.
        /// </summary>
        private readonly NetworkList container;
        /// <summary>
        /// Sections whose header and main renderers OnLayout walks.
        /// </summary>
        private readonly IEnumerable<ChartRenderSection> splitterLabels;
        private IChart chart;

        public StoreToken(DatabaseToken viewModel, IChart chart, IEnumerable<ChartRenderSection> splitterLabels)
        {
            Chart = chart;
            baseToken = viewModel;
            container = new NetworkList(this);
            this.splitterLabels = splitterLabels;
        }

        public IEnumerable<GarsaVik.Client.ViewModel.ProgramManagement.Indicators.IndicatorVm> Indicators
        {
            get { return baseToken.Indicators; }
        }

        public override IChartItemRenderer BodyRenderer
        {
            get { return container; }
        }

        public IChart Chart
        {
            get { return chart; }
            private set { chart = value; }
        }

        /// <summary>
        /// Delegates to baseToken.InsertNode(), the same call DriveInfo.GridStep makes on its own
        /// DatabaseToken for its width.
        /// </summary>
        internal double GetFrameWidth()
        {
            return baseToken.InsertNode();
        }

        /// <summary>
        /// Returns the same value as GetFrameWidth.
        /// </summary>
        internal double FreePackage() => GetFrameWidth();

        /// <summary>
        /// FreeTreeNode and ResetItemsOpacity both end in OnLayout.
        /// </summary>
        internal void FreeTreeNode() => ResetItemsOpacity();

        internal void ResetItemsOpacity()
        {
            OnLayout();
        }

        /// <summary>
        /// For each section, calls CloseIcon on every header renderer and then on the main
        /// renderer. The main renderer must be a BuilderFactory or the cast throws; with no
        /// sections, nothing happens.
        /// </summary>
        private void  OnLayout()
	    {
            foreach (ChartRenderSection bitmapStream in splitterLabels)
            {
                foreach (ReferenceService service in bitmapStream.RenderItemHeaders)
                {
                    service.CloseIcon();
                }
                ((BuilderFactory) bitmapStream.RenderItemMain).CloseIcon();
            }
	    }

        public void DisableRegistry(GarsaVik.Client.ViewModel.ProgramManagement.Indicators.IndicatorVm indicator)
        {
            // Starts the fade-in and returns at once; the opacity changes happen on later timer
            // ticks.
            ImageResolver.ReplaceMaximized(indicator, this);
        }

        /// <summary>
        /// Вспомогательный класс, анимирующий появление индикатора на графике.
        /// </summary>
        private sealed class ImageResolver : IDisposable
        {
            /// <summary>
            /// One value per tick: tick 1 sets 0, tick 2 sets 0.3, and so on up to tick 8 at 0.9,
            /// after which Dispose sets 1. At 50 ms per tick the fade lasts about 400 ms.
            /// </summary>
            private static readonly double[] Opacities = new[] { 0d, 0.3d, 0.4d, 0.5d, 0.6, 0.7, 0.8, 0.9 };
            private readonly GarsaVik.Client.ViewModel.ProgramManagement.Indicators.IndicatorVm indicatorVm;
            private readonly StoreToken toolsCollection;
            private int position = 0;
            /// <summary>
            /// A System.Windows.Forms.Timer raises Tick through the message loop of the thread that
            /// created it, so ShowHeader runs on that thread.
            /// </summary>
            private readonly System.Windows.Forms.Timer opacityTimer;
            private bool isDisposed;

            private ImageResolver(GarsaVik.Client.ViewModel.ProgramManagement.Indicators.IndicatorVm indicatorVm, StoreToken toolsCollection)
            {
                System.Windows.Forms.Timer opacityTimer = new System.Windows.Forms.Timer();
                opacityTimer.Interval = 50;
                this.opacityTimer = opacityTimer;
                this.indicatorVm = indicatorVm;
                this.toolsCollection = toolsCollection;
                opacityTimer.Tick += (ShowHeader);
                // The constructor starts the timer itself, so creating the object is all it takes
                // to run the fade.
                opacityTimer.Start();
            }

            public static void ReplaceMaximized(GarsaVik.Client.ViewModel.ProgramManagement.Indicators.IndicatorVm indicator, StoreToken toolsCollection)
            {
                // The new instance is not kept; the fade ends on its own when the last step
                // disposes it.
                new ImageResolver(indicator, toolsCollection);
            }

            private void ShowHeader(object s, EventArgs e)
            {
                // position runs from 0 to 7 and is read before it is incremented, so the first
                // tick uses Opacities[0].
                indicatorVm.Opacity = Opacities[position];
                toolsCollection.OnLayout();
                position++;
                // After the eighth tick position is 8, equal to Opacities.Length, which ends the
                // fade.
                if (position >= Opacities.Length)
                {
                    Dispose();
                }
            }

            public void Dispose()
            {
                // This guard makes a second Dispose call do nothing.
                if (isDisposed)
                {
                    return;
                }
                // Full opacity is set here rather than taken from the table, so the indicator ends
                // at 1 whenever Dispose runs.
                indicatorVm.Opacity = 1;
                opacityTimer.Tick -= (ShowHeader);
                opacityTimer.Stop();
                opacityTimer.Dispose();
                isDisposed = true;
                // A final layout pass runs so that the last opacity value is shown.
                toolsCollection.OnLayout();
            }
        }
    }

    /// <summary>
    /// Renderer that treats a DatabaseToken's chart items as one. Drawing and range queries visit
    /// every item; each input method offers the event to the items from last to first, body before
    /// header, and returns true at the first item that takes it.
    /// </summary>
    internal class DriveInfo : FileSite, BuilderManager
    {
        private readonly DatabaseToken _model;
        /// <summary>
        /// Set together with _displaySettings by OnChartMouseButtonDown and cleared at the start of
        /// the next ConnectAddin.
        /// </summary>
        private IDrawingTool _rubberConnector;
        private IDrawingTool _displaySettings;

        public DriveInfo(DatabaseToken model)
        {
            _model = model;
        }

        /// <summary>
        /// With this constructor _model stays null, so any member that reads Chart needs a subclass
        /// that overrides it.
        /// </summary>
        public DriveInfo()
        {
        }

        public virtual DatabaseToken Chart
        {
            get { return _model; }
        }

        /// <summary>
        /// Passes a render settings change of an item on as this renderer's own change.
        /// </summary>
        internal void CloseMemory(object sender, EventArgs e)
        {
            TestToolbox(e);
        }

        public Point FocusPoint
        {
            get
            {
                // Takes the point from the rates item's body renderer, which must be a
                // BuilderManager or the cast throws.
                return ((BuilderManager) Chart.Rates.BodyRenderer).FocusPoint;
            }
        }

        public override Size GridStep
        {
            get
            {
                // Width is Chart.InsertNode() and height is fixed at 1.
                return new Size(Chart.InsertNode(), 1);
            }
        }

        /// <summary>
        /// Находит хит тест для точки. Контекст поиска создается снаружи.
        /// </summary>
        public override DoubleRange ReplaceProject(DoubleRange value)
        {
            // Starts from default(DoubleRange) and folds in each item's range through
            // ResolveAddin; with no items the default comes back. ToList walks a copy, so changes
            // to ChartItems during the loop don't break the enumeration.
            DoubleRange result = default(DoubleRange);
            var renderers = Chart.ChartItems.ToList();
            foreach (var renderer in renderers)
            {
                result.ResolveAddin(renderer.BodyRenderer.ReplaceProject(value));
            }
            return result;
        }

        /// <summary>
        /// Same folding as ReplaceProject, applied to each item's DisconnectPartition.
        /// </summary>
        public override DoubleRange DisconnectPartition(DoubleRange value)
        {
            DoubleRange result = default(DoubleRange);
            var renderers = Chart.ChartItems.ToList();
            foreach (var renderer in renderers)
            {
                result.ResolveAddin(renderer.BodyRenderer.DisconnectPartition(value));
            }
            return result;
        }

        /// <summary>
        /// Two passes. First the bodies of tools (FileScope, ImageEventArgs, IDrawingTool) are
        /// drawn. Then headers and the bodies of other items are drawn on top.
        /// </summary>
        public override void HideDrive(Rect area, Rect clipArea, IChartDrawingSurface view)
        {
            var renderers = Chart.ChartItems.ToList();
            foreach (var renderer in renderers)
            {
                if (renderer is FileScope || renderer is ImageEventArgs || renderer is IDrawingTool)
                {
                    renderer.BodyRenderer.HideDrive(area, clipArea, view);
                }
            }
            foreach (var renderer in renderers)
            {
                // In this pass ImageEventArgs items get their header and then their body drawn
                // again, on top of the header; FileScope and IDrawingTool items get only their
                // header.
                bool isScenarioTool = renderer is ImageEventArgs;
                if (isScenarioTool ||
                    renderer is FileScope ||
                    renderer is IDrawingTool)
                {
                    renderer.HeaderRenderer.HideDrive(area, clipArea, view);
                    if (isScenarioTool)
                    {
                        renderer.BodyRenderer.HideDrive(area, clipArea, view);
                    }
                }
                else
                {
                    // Other items are drawn only in this second pass, so they appear over all the
                    // tool bodies drawn in the first pass.
                    renderer.BodyRenderer.HideDrive(area, clipArea, view);
                }
            }
        }

        public override bool UncheckEmulator(PathProvider provider, ChartMouseEvent args)
        {
            // Indexes run down from the last item, so an item later in the list, which is drawn
            // later, is offered the event first.
            for (int i = Chart.ChartItems.Count - 1; i >= 0; i--)
            {
                IChartItem graphicsObject = Chart.ChartItems[i];
                if (graphicsObject.BodyRenderer.UncheckEmulator(provider, args))
                {
                    return true;
                }
                if (graphicsObject.HeaderRenderer.UncheckEmulator(provider, args))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool HideSolution(PathProvider provider, ChartMouseEvent args)
        {
            // Same order as UncheckEmulator: last item first, body before header, stopping at the
            // first true.
            for (int i = Chart.ChartItems.Count - 1; i >= 0; i--)
            {
                IChartItem graphicsObject = Chart.ChartItems[i];
                if (graphicsObject.BodyRenderer.HideSolution(provider, args))
                {
                    return true;
                }
                if (graphicsObject.HeaderRenderer.HideSolution(provider, args))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool PrintDevice(PathProvider provider, ChartMouseEvent args)
        {
            for (int i = Chart.ChartItems.Count - 1; i >= 0; i--)
            {
                IChartItem graphicsObject = Chart.ChartItems[i];
                DeploymentSet deploymentSet = graphicsObject as DeploymentSet;
                if (deploymentSet != null)
                {
                    if (deploymentSet.Tool != null)
                    {
                        if (deploymentSet.Tool.ChartTool != null)
                        {
                            // Before hit testing, a DeploymentSet whose ChartTool has no owner
                            // gets Chart.ChartModel as its owner, and an existing owner is kept.
                            // This happens for each item the loop reaches, even when no item takes
                            // the click.
                            if (deploymentSet.Tool.ChartTool.Owner == null)
                            {
                                deploymentSet.Tool.ChartTool.Owner = Chart.ChartModel;
                            }
                        }
                    }
                }
                if (graphicsObject.BodyRenderer.PrintDevice(provider, args))
                {
                    var tool = graphicsObject as GarsaVik.Client.Chart.ViewModel.Tools.BaseTool;
                    if (tool != null)
                    {
                        // Only a BaseTool hit goes on to OnChartMouseButtonDown; any hit still
                        // returns true.
                        OnChartMouseButtonDown(tool, args);
                    }
                    return true;
                }
                if (graphicsObject.HeaderRenderer.PrintDevice(provider, args))
                {
                    var tool = graphicsObject as GarsaVik.Client.Chart.ViewModel.Tools.BaseTool;
                    if (tool != null)
                    {
                        OnChartMouseButtonDown(tool, args);
                    }
                    return true;
                }
            }
            return false;
        }

        public override bool ConnectAddin(PathProvider provider, ChartMouseEvent args)
        {
            // Runs before hit testing: each tool saved by a Ctrl+left press in PrintDevice gets
            // ViewPath() if it is still selected, and both fields are cleared whether or not an
            // item takes this event.
            if (_displaySettings != null)
            {
                if (_displaySettings.Selected)
                {
                    _displaySettings.ViewPath();
                }
                _displaySettings = null;
            }
            if (_rubberConnector != null)
            {
                if (_rubberConnector.Selected)
                {
                    _rubberConnector.ViewPath();
                }
                _rubberConnector = null;
            }
            for (int i = Chart.ChartItems.Count - 1; i >= 0; i--)
            {
                IChartItem renderer = Chart.ChartItems[i];
                if (renderer.BodyRenderer.ConnectAddin(provider, args))
                {
                    // On a hit, OnCommitActivity records an undo state when the item is an
                    // IDrawingTool.
                    OnCommitActivity(renderer);
                    return true;
                }
                if (renderer.HeaderRenderer.ConnectAddin(provider, args))
                {
                    OnCommitActivity(renderer);
                    return true;
                }
            }
            return false;
        }

        public override bool ConnectTemplate(PathProvider provider, ChartMouseEvent args)
        {
            // The rates body renderer always gets the event first. The loop then offers it to
            // items from the last down to index 2, so items 0 and 1 are not offered it there, and
            // the return value comes from the loop alone.
            bool result = Chart.Rates.BodyRenderer.ConnectTemplate(provider, args);
            for (int i = Chart.ChartItems.Count - 1; i >= 2; i--)
            {
                IChartItem renderer = Chart.ChartItems[i];
                if (renderer.BodyRenderer.ConnectTemplate(provider, args))
                {
                    return true;
                }
                if (renderer.HeaderRenderer.ConnectTemplate(provider, args))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool ChangeServer(PathProvider provider, ChartKeyEvent args)
        {

            // Same order as the mouse methods: last item first, body before header.
            for (int i = Chart.ChartItems.Count - 1; i >= 0; i--)
            {
                IChartItem renderer = Chart.ChartItems[i];
                if (renderer.BodyRenderer.ChangeServer(provider, args))
                {
                    return true;
                }
                if (renderer.HeaderRenderer.ChangeServer(provider, args))
                {
                    return true;
                }
            }
            // When no item takes the event, it goes to the current tool, if that tool is a
            // IChartItemRenderer.
            IChartItemRenderer current = Chart.CurrentTool as IChartItemRenderer;
            return current != null && current.ChangeServer(provider, args);
        }

        public override bool SplitImage(PathProvider provider, ChartKeyEvent args)
        {
            for (int i = Chart.ChartItems.Count - 1; i >= 0; i--)
            {
                IChartItem renderer = Chart.ChartItems[i];
                if (renderer.BodyRenderer.SplitImage(provider, args))
                {
                    return true;
                }
                if (renderer.HeaderRenderer.SplitImage(provider, args))
                {
                    return true;
                }
            }
            // Same fallback to the current tool as ChangeServer.
            IChartItemRenderer current = Chart.CurrentTool as IChartItemRenderer;
            return current != null && current.SplitImage(provider, args);
        }

        internal void RenderDispatch(object s, EventArgs e)
        {
            // Like CloseMemory, this passes only e on to TestToolbox and ignores the sender.
            TestToolbox(e);
        }


        private void OnCommitActivity(IChartItem renderer)
        {
            IDrawingTool newCurrentTool = renderer as IDrawingTool;
            if (newCurrentTool == null)
            {
                return;
            }
            // Only a IDrawingTool commits an undo state. Other items take the event without
            // recording history.
            Chart.UndoRedoManager.AddState(Chart.Tools);
        }

        private void OnChartMouseButtonDown(IDrawingTool sender, ChartMouseEvent args)
        {
            // The tool is stored only when it is selected and the press is the left button with
            // Ctrl; the result of SplitDevice is kept alongside it for the next ConnectAddin.
            if (sender.Selected)
            {
                if (args.ConnectBookmark == EventMouseButton.Left)
                {
                    if (args.ShowPane == EventMouseKey.Ctrl)
                    {
                        _displaySettings = sender;
                        _rubberConnector = Chart.SplitDevice(sender);
                    }
                }
            }
        }
    }
}
