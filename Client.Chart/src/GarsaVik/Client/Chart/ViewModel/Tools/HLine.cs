/*
 * Horizontal line chart tool whose price is the second coordinate of Points[0]. The mouse handlers
 * keep hover, selection and drag state: EditSymbol tracks the gap between pointer and line,
 * RemoveActivity hit-tests clicks through TestOutline, ConnectStore arms a drag and ExitQueue ends
 * it. While the line is placed or moved, its price is published through the wrapperSet event.
 * Every change notification also refreshes the HLinePriceLabelRenderer that serves as both y-axis
 * renderers. QuoteSymbol draws the optional text label and the line across the rect.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Programming.Chart;
using Client.Chart;
using Client.Contracts;
using Rect = System.Windows.Rect;
using TextStyle = GarsaVik.Client.Contracts.Chart.Styles.TextStyle;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    public class HLine : BaseTool
    {
        #region Fields

        protected const double outputHeader = 5;
        /// <summary>
        /// Reported as IsApplyHline; set true by the ToolObj constructor and by ConnectStore.
        /// </summary>
        private bool captionMap;
        private readonly HLinePriceLabelRenderer activeCaption;
        /// <summary>
        /// Drag flag, set by ConnectStore and RemoveActivity and cleared by ExitQueue; while it is
        /// set, left-button moves in EditSymbol shift the line.
        /// </summary>
        protected bool uriList;
        /// <summary>
        /// Backing delegate for wrapperSet, raised by InsertResource with a price.
        /// </summary>
        private EventHandler<double> closeSymbol;

        /// <summary>
        /// Text style for the ChartTool.Text label drawn by QuoteSymbol.
        /// </summary>
        private readonly TextStyle colorCount = new TextStyle
        {
            FontSize = 10,
            FontFamily = new FontFamily(OutlineService.FreeDatabase(34686)),
            AligmentHorizontal = GarsaVik.Client.Contracts.Chart.Styles.HorizontalAlignment.Left,
            AligmentVertical = GarsaVik.Client.Contracts.Chart.Styles.VerticalAlignment.Top
        };

        #endregion

        #region Constructors

        /// <summary>
        /// The ExtLineProperties property casts parentPropStore, so both constructors must store
        /// that type; a new tool gets a fresh instance.
        /// </summary>
        public HLine(ToolType toolType) : base(toolType)
        {
            activeCaption = new HLinePriceLabelRenderer(this);
            parentPropStore = new ExtLineProperties();
        }

        public HLine(IChartTool ToolObj) : base(ToolObj)
        {
            activeCaption = new HLinePriceLabelRenderer(this);
            // A tool built from an existing object counts as applied at once, so its price label
            // follows section filtering in HLinePriceLabelRenderer.
            captionMap = true;
            // Copies the existing tool's properties and carries its ChartSectionId over
            // explicitly.
            parentPropStore = new ExtLineProperties(ToolObj.Properties) { ChartSectionId = ToolObj.Properties.ChartSectionId };
        }

        #endregion

        #region Default Constructor

        public HLine() : this(ToolType.HorizontalLine) { }

        #endregion

        #region Public Properties

        public bool IsApplyHline { get { return captionMap; } }

        internal ExtLineProperties ExtLineProperties { get { return (ExtLineProperties)parentPropStore; } }

        #endregion

        #region Events

        /// <summary>
        /// Publishes a price to wrapperSet subscribers and does nothing when there are none.
        /// </summary>
        private void InsertResource(double trade)
        {
            if (closeSymbol != null) LineScope.FreeDatabase(closeSymbol, this, trade);
        }

        /// <summary>
        /// Compare-and-swap loop that retries until no other thread changed closeSymbol between the
        /// read and the swap.
        /// </summary>
        internal event EventHandler<double> wrapperSet
        {
            add
            {
                EventHandler<double> eventHandler = closeSymbol;
                EventHandler<double> a;
                do
                {
                    a = eventHandler;
                    var a2 = (EventHandler<double>)ViewHelper.FreeDatabase(a, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref closeSymbol, a2, a);
                } while (eventHandler != a);
            }
            remove
            {
                EventHandler<double> eventHandler = closeSymbol;
                EventHandler<double> a;
                do
                {
                    a = eventHandler;
                    var a2 = (EventHandler<double>)PageCollection.FreeDatabase(a, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref closeSymbol, a2, a);
                } while (eventHandler != a);
            }
        }

        #endregion

        #region Implemented Methods

        /// <summary>
        /// The same label renderer serves both the main y axis and the indicator y axis.
        /// </summary>
        public override global::Client.Contracts.IChartItemRenderer YAxisRenderer { get { return activeCaption; } }

        public override global::Client.Contracts.IChartItemRenderer IndicatorYAxisRenderer { get { return activeCaption; } }

        /// <summary>
        /// When the base accepts the event and the pointer is directly over the line, arms dragging
        /// and marks the line applied; otherwise the event is not consumed.
        /// </summary>
        protected override bool ConnectStore(PathProvider versionList, ChartMouseEvent previousOutput)
        {
            if (base.ConnectStore(versionList, previousOutput))
            {
                if (MouseDirectOver)
                {
                    ProcessPlugin(ViewLayout.FreeDatabase(OutlineService.FreeDatabase(10624)));

                    uriList = true;
                    captionMap = true;

                    if (Selected)
                    {
                        return MouseDirectOver;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Ends a drag; a tool not yet Created is finalized with BatchBuildBuilder and QuotePage
        /// and its final price is published before the base handling runs.
        /// </summary>
        protected override bool ExitQueue(PathProvider versionList, ChartMouseEvent previousOutput)
        {
            if (uriList)
            {
                uriList = false;

                if (!Created)
                {
                    BatchBuildBuilder();
                    QuotePage();
                    InsertResource(MemoryEditor.FreeDatabase(ref Points[0]));
                }
            }

            return base.ExitQueue(versionList, previousOutput);
        }

        protected override bool EditSymbol(PathProvider versionList, ChartMouseEvent previousOutput)
        {
            Point point;

            // Before creation, the pointer's price is published on every event, so listeners can
            // follow where the line would be placed.
            if (!Created)
            {
                point = previousOutput.ShowResource;
                InsertResource(MemoryEditor.FreeDatabase(ref point));
            }

            Point mouse = previousOutput.ShowResource;

            // Hover test on the price gap scaled by ListComponent: below 5 with no left button, a
            // selected line becomes highlighted. Above 5 clears it, so exactly 5 changes neither
            // state.
            if ((previousOutput.ConnectBookmark != EventMouseButton.Left) && (ComponentResolver.FreeDatabase(versionList.ListComponent * (MemoryEditor.FreeDatabase(ref Points[0]) - MemoryEditor.FreeDatabase(ref mouse))) < 5))
            {
                MouseDirectOverAllStates = true;
                if (Selected && !Highlighted)
                {
                    Highlighted = true;
                    MouseDirectOver = true;
                    TestToolbox(EventArgs.Empty);
                }
            }

            if (ComponentResolver.FreeDatabase(versionList.ListComponent * (MemoryEditor.FreeDatabase(ref Points[0]) - MemoryEditor.FreeDatabase(ref mouse))) > 5)
            {
                MouseDirectOverAllStates = false;
                if (Selected && (previousOutput.ConnectBookmark != EventMouseButton.Left) && Highlighted)
                {
                    Highlighted = false;
                    MouseDirectOver = false;
                    TestToolbox(EventArgs.Empty);
                }
            }

            // With a drag armed and the pointer over the line, a left-button event moves the
            // anchor to the pointer, publishes the new price and notifies.
            if (uriList && MouseDirectOver)
            {
                if ((previousOutput.ConnectBookmark == EventMouseButton.Left))
                {
                    ActivatorSettings.FreeDatabase(ref Points[0], MemoryEditor.FreeDatabase(ref mouse));
                    InsertResource(MemoryEditor.FreeDatabase(ref Points[0]));
                    TestToolbox(EventArgs.Empty);
                    return true;
                }
            }

            // Otherwise the event is consumed only before creation and with no button pressed.
            return !Created && (previousOutput.ConnectBookmark == EventMouseButton.None);
        }

        /// <summary>
        /// A locked tool consumes the event without changing any state.
        /// </summary>
        protected override bool RemoveActivity(PathProvider versionList, ChartMouseEvent previousOutput)
        {
            if (ChartTool.Properties.IsLocked)
            {
                return true;
            }

            SelectedArea = TestOutline(versionList, previousOutput.ShowResource);

            // A left click on the line arms dragging only if the line is Selected.
            if ((SelectedArea == 0) && (previousOutput.ConnectBookmark == EventMouseButton.Left))
            {
                BatchBuildBuilder();
                uriList = Selected;
                MouseDirectOver = Selected;
                MouseDirectOverAllStates = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Every change notification also refreshes the y-axis price label.
        /// </summary>
        protected override void TestToolbox(EventArgs versionList)
        {
            base.TestToolbox(versionList);
            activeCaption.CloseMemory();
        }

        /// <summary>
        /// Hit test on the scaled price gap alone: up to and including 3 returns 0 (on the line),
        /// otherwise -1; this bound is tighter than the 5 used for hovering.
        /// </summary>
        protected override int TestOutline(PathProvider versionList, Point previousOutput)
        {
            if (ComponentResolver.FreeDatabase((MemoryEditor.FreeDatabase(ref previousOutput) - MemoryEditor.FreeDatabase(ref Points[0])) * versionList.ListComponent) <= 3)
            {
                return 0;
            }

            return -1;
        }

        protected override Cursor JoinCommand()
        {
            Win32Cursor = new Win32Cursor(GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis.ToolBar.HorizontalLine);
            return Win32Cursor.Cursor;
        }

        protected override void SearchServer(Rect versionList, Rect previousOutput, IChartDrawingSurface logDisposed)
        {
            // Draws two markers on the line, one at each bound of versionList, offset by 2 and -2.
            RebuildDomain(new PointSegment(DomainStack.FreeDatabase(ref versionList), MemoryEditor.FreeDatabase(ref Points[0]), 2, 0), versionList, previousOutput, logDisposed);
            RebuildDomain(new PointSegment(StubFactory.FreeDatabase(ref versionList), MemoryEditor.FreeDatabase(ref Points[0]), -2, 0), versionList, previousOutput, logDisposed);
        }

        protected override void QuoteSymbol(Rect versionList, Rect previousOutput, IChartDrawingSurface logDisposed)
        {
            // Nothing is drawn before the tool has a point.
            if ((PointsCount <= 0))
            {
                return;
            }

            if (!DeviceSerializer.FreeDatabase(this.ChartTool.Text))
            {
                // The label takes the line's color and is shifted by (-30, -5) from the converted
                // point; the tools are reset afterwards so its styles do not reach the line.
                logDisposed.SetDrawingTools(colorCount, true);
                logDisposed.SetDrawingTools(new FillStyle { Color = this.parentPropStore.Style.Color }, true);

                var start = EditView(this.ChartTool.Points[0]);

                RegistryScope.FreeDatabase(ref start, double.PositiveInfinity);

                logDisposed.DrawTextAt(new PointSegment(start, new Point(-30d, -5d)), this.ChartTool.Text, true);
                logDisposed.InitDrawingTools();
            }

            logDisposed.SetDrawingTools(this.parentPropStore.Style, true);

            // The line spans the rect between the same two bounds SearchServer uses for its
            // markers.
            logDisposed.DrawHorizontalLine(MemoryEditor.FreeDatabase(ref Points[0]), DomainStack.FreeDatabase(ref versionList), StubFactory.FreeDatabase(ref versionList));
        }

        #endregion
    }
}
