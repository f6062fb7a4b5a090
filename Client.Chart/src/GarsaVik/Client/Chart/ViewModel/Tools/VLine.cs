/*
 * Draggable vertical line tool. Mouse handling hit-tests the line by its scaled horizontal
 * distance, highlights it within 3 units and snaps it to bar boundaries while it is dragged.
 * ExitQueue records the line's time and X as an anchor. After a Period change, drawing recomputes
 * X from that anchor time; after any other dirtying it restores the stored X. Every notification
 * also refreshes the X-axis marker.
 */
namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    using System;
    using System.Windows;

    using GarsaVik.Client.Contracts.Chart;
    using GarsaVik.Client.Contracts.Chart.Styles;
    using GarsaVik.Client.LayoutControls.Tools;
    using GarsaVik.Model.Client.Chart;
    using GarsaVik.Model.Client.MarketData;
    using GarsaVik.Model.Programming.Chart;

    public class VLine : HLine
    {
        #region Variables
        private readonly global::Client.Chart.VLineTimeAxisMarker axisMarker;
        private Period? lastPeriod;
        /// <summary>
        /// Remembered X, set by ExitQueue or by a repositioning, and put back when only hasDirty is
        /// set.
        /// </summary>
        private double? anchorX;
        /// <summary>
        /// Time at the line's point. ExitQueue takes it, and QuoteSymbol refreshes it when it falls
        /// before the period's BaseTime.
        /// </summary>
        private DateTime anchorTime;
        /// <summary>
        /// Set by the Period setter and cleared by QuoteSymbol once one of its two repositioning
        /// branches has run.
        /// </summary>
        private bool hasDirty;
        #endregion

        #region Constructors

        public VLine()
            : base(ToolType.VerticalLine)
        {
            this.axisMarker = new global::Client.Chart.VLineTimeAxisMarker(this);
            this.parentPropStore = new ExtLineProperties
            {
                Style = new LineStyle
                {
                    Color = global::Client.Chart.BitmapSite.FreeDatabase(190, 0, 0) 
                }
            };
        }
        public VLine(IChartTool coords)
            : base(coords)
        {
            this.axisMarker = new global::Client.Chart.VLineTimeAxisMarker(this);
            this.parentPropStore = new ExtLineProperties(coords.Properties) { ChartSectionId = coords.Properties.ChartSectionId };
        }
        #endregion

        #region Properties
        public override global::Client.Contracts.IChartItemRenderer YAxisRenderer
        {
            get { return global::Client.Chart.PackageSettings.reasonLength; }
        }

        public override global::Client.Contracts.IChartItemRenderer XAxisRenderer
        {
            get { return this.axisMarker; }
        }

        public override global::Client.Contracts.IChartItemRenderer IndicatorHeaderRenderer
        {
            get { return this; }
        }

        public override Period Period
        {
            get
            {
                return base.Period;
            }
            set
            {
                base.Period = value;
                this.hasDirty = true;
            }
        }
        #endregion

        /// <summary>
        /// The near test scales the X offset by helper.QuoteStub. With QuoteStub 2 and an offset of
        /// 1 the width is 2, which is below 3, so the line counts as near; at exactly 3 neither
        /// branch changes the highlight state.
        /// </summary>
        protected override bool EditSymbol(global::Client.Contracts.PathProvider helper, global::Client.Contracts.ChartMouseEvent arg)
        {
            double width;
            if (arg.ConnectBookmark != EventMouseButton.None)
            {
                width = Math.Abs(helper.QuoteStub * (this.Points[0].X - arg.ShowResource.X));
                if (width < 3.0)
                {
                    this.MouseDirectOverAllStates = true;
                    if (this.Selected)
                    {
                        if (this.Highlighted == false)
                        {
                            this.Highlighted = true;
                            this.MouseDirectOver = true;
                            this.TestToolbox(EventArgs.Empty);
                        }
                    }
                }
            }
            // The width is recomputed so the leaving test runs whatever the button state, but the
            // unhighlight step only runs when a button is reported.
            width = Math.Abs(helper.QuoteStub * (this.Points[0].X - arg.ShowResource.X));
            if (width > 3.0)
            {
                this.MouseDirectOverAllStates = false;
                if (this.Selected && arg.ConnectBookmark != EventMouseButton.None)
                {
                    if (this.Highlighted == true)
                    {
                        this.Highlighted = false;
                        this.MouseDirectOver = false;
                        this.TestToolbox(EventArgs.Empty);
                    }
                }
            }
            // Editing mode
            if (arg.ConnectBookmark == EventMouseButton.None && this.Selected
                && (this.uriList || this.MouseDirectOver))
            {
                // Drag branch, taken when no button is reported, the line is selected and either
                // uriList or MouseDirectOver is set. It moves the point to the mouse X, snaps it,
                // notifies and reports the event as handled.
                this.Points[0].X = arg.ShowResource.X;
                // Snaps the dragged line to a bar boundary. A remainder of at least 0.75 of a bar
                // rounds up to the next boundary, otherwise down; with BarWidth 1 and X 10.8 the
                // line goes to 11, with X 10.3 it goes to 10.
                width = arg.ShowResource.X % BarWidth;
                // A negative X leaves a negative remainder, which fails the 0.75 test and moves
                // the line toward zero: X -10.3 with BarWidth 1 becomes -10.
                if (Math.Abs(width - 0.0) > Double.Epsilon)
                {
                    if (width >= 0.75 * BarWidth) this.Points[0].X = arg.ShowResource.X + BarWidth - width;
                    else this.Points[0].X = arg.ShowResource.X - width;
                }
                this.TestToolbox(EventArgs.Empty);
                return true;
            }
            // A left press before the line is created also counts as handled.
            if (arg.ConnectBookmark == EventMouseButton.Left && !this.Created) return true;
            return false;
        }

        /// <summary>
        /// While the line is not yet created, Points[0].X is shifted by the mouse X remainder using
        /// a half-bar threshold instead of the 0.75 used when dragging. With BarWidth 1 and the
        /// point at the mouse X, 10.5 moves up to 11 and 10.4 moves down to 10.
        /// </summary>
        protected override bool ConnectStore(global::Client.Contracts.PathProvider helper, global::Client.Contracts.ChartMouseEvent arg)
        {
            bool result = base.ConnectStore(helper, arg);
            if (!this.Created)
            {
                double x = arg.ShowResource.X % BarWidth;
                if (Math.Abs(x - 0.0) > Double.Epsilon)
                {
                    if (x >= BarWidth / 2) this.Points[0].X += BarWidth - x;
                    else this.Points[0].X -= x;
                }
            }
            return result;
        }

        protected override bool ExitQueue(global::Client.Contracts.PathProvider helper, global::Client.Contracts.ChartMouseEvent arg)
        {
            // The anchor is captured before the base handling runs, so a later period change can
            // place the line again by time.
            this.anchorTime = BaseTool.EditView(this.Points[0]).Time;
            this.anchorX = this.Points[0].X;
            return base.ExitQueue(helper, arg);
        }

        protected override void TestToolbox(EventArgs e)
        {
            base.TestToolbox(e);
            this.axisMarker.CloseMemory();
        }

        protected override void SearchServer(Rect viewport, Rect frame, global::Client.Contracts.IChartDrawingSurface renderer)
        {
            // Two RebuildDomain calls at the line's X, one from each viewport edge as read by
            // ProcessContext and DockingPaneEventArgs, with offsets of -2 and 2.
            var downButton = this.RebuildDomain(new global::Client.Contracts.PointSegment(this.Points[0].X, global::Client.Chart.ProcessContext.FreeDatabase(ref viewport), 0, -2), viewport, frame, renderer);
            var topButton = this.RebuildDomain(new global::Client.Contracts.PointSegment(this.Points[0].X, global::Client.Chart.DockingPaneEventArgs.FreeDatabase(ref viewport), 0, 2), viewport, frame, renderer);
        }

        protected override int TestOutline(global::Client.Contracts.PathProvider helper, Point pt)
        {
            // Returns 0 when the scaled offset is at most 3 and -1 otherwise, the same 3-unit
            // limit that EditSymbol uses.
            if (global::Client.Chart.ComponentResolver.FreeDatabase(pt.X - this.Points[0].X) * helper.QuoteStub <= 3.0) return 0;
            return -1;
        }

        protected override System.Windows.Forms.Cursor JoinCommand()
        {
            this.Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.VerticalLine);
            return this.Win32Cursor.Cursor;
        }

        protected override bool UpdateTextFile(Guid instanceId)
        {
            return true;
        }

        protected override void QuoteSymbol(Rect viewport, Rect frame, global::Client.Contracts.IChartDrawingSurface renderer)
        {
            // A line with no points draws nothing and leaves all anchor state as it is.
            if (this.PointsCount <= 0) return;
            
            DateTime time;
            int index;

            // On the first draw the current period and X become the baseline, so repositioning
            // waits for hasDirty.
            if (!this.lastPeriod.HasValue) this.lastPeriod = new Period(Period.Type, Period.Count);
            if (!this.anchorX.HasValue) this.anchorX = this.Points[0].X;

            // Retain this up to date anchor time. 
            DateTime baseTime = Period.BaseTime;
            if (global::Client.Chart.VectorSerializer.FreeDatabase(ref this.anchorTime) < global::Client.Chart.VectorSerializer.FreeDatabase(ref baseTime))
                this.anchorTime = BaseTool.EditView(this.Points[0]).Time;

            // Reload the anchor location from TIME, if the period has changed.
            if (this.lastPeriod != Period && this.hasDirty)
            {
                // The anchor time is converted to an index in the current period and back to a
                // time, and that time gives the new X. The baseline period and X are then reset.
                index = TimeConverter.DateTimeToIndex(this.anchorTime, Period);
                time = TimeConverter.IndexToDateTime(index, Period);
                this.Points[0].X = global::Client.Chart.ChartScaleConverter.PublishProject(time, Period.Type);
                this.lastPeriod = new Period(Period.Type, Period.Count);
                this.anchorX = this.Points[0].X;
                this.hasDirty = false;
            }
            // Workplace changed: load the anchor locaiton from X. 
            else if (this.hasDirty)
            {
                // When the period matches the baseline, the remembered X replaces the current one.
                this.Points[0].X = this.anchorX.Value;
                this.hasDirty = false;
            }

            // The line is stroked with the tool's style from one viewport edge to the other.
            renderer.SetDrawingTools(this.parentPropStore.Style, true);

            renderer.DrawVerticalLine(this.Points[0].X, global::Client.Chart.DockingPaneEventArgs.FreeDatabase(ref viewport), global::Client.Chart.ProcessContext.FreeDatabase(ref viewport));
        }
    }
}
