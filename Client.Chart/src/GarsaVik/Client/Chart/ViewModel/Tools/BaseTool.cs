/*
 * Implements the shared behaviour of an interactive chart drawing tool: it keeps the tool's anchor
 * points in a Point array, takes mouse and key events, hit-tests points, segments and areas, and
 * draws point markers when the tool is selected. Mouse input comes in through PrintDevice (press),
 * ConnectTemplate (move), ConnectAddin (release) and HideSolution (click). Each of these checks
 * that the event belongs to the tool's chart section and then calls a ProcessMouse* method, which
 * updates the point array, the selection indices and the hover flags. Snapping to bar prices
 * ("glue") runs afterwards through ExtractXmlFile and uses the gluePoint, gluedPoints and
 * dragOffsets fields that these handlers share. ToggleDeployment and DisableActivity copy points
 * and properties between this view object and its IChartTool model, converting between model
 * ChartPoints and X/price Points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Client.Chart;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;
using Model;
using Model.Client;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// Abstract base for concrete tools; subclasses draw the body in QuoteSymbol and may override
    /// the hit tests (SelectMenu, ShowVector, TestOutline), MiddlePoint and the mouse dispatch
    /// methods. The tool also acts as its own header and indicator renderer.
    /// </summary>
    public abstract class BaseTool : IDrawingTool, IChartItem, System.ComponentModel.INotifyPropertyChanged, IDisposable, IChartItemRenderer
    {
        #region Constants

        /// <summary>
        /// Hit radius for point hit tests, in the scaled distance units of AttachOptions;
        /// ShowVector compares it with a squared distance instead.
        /// </summary>
        protected const double versionCollection = 3d;

        protected const double activeManager = 2d;

        #endregion
        /// <summary>
        /// Single line style reused for every draw; ResolveLine overwrites its color and width from
        /// the tool's style, so no new style object is made per frame.
        /// </summary>
        protected LineStyle nodeLength = new LineStyle { DashStyle = LineDashStyle.Solid };

        /// <summary>
        /// Anchor points in X/price coordinates; the length is fixed at construction, while
        /// PointsCount tracks how many slots are filled during creation.
        /// </summary>
        private readonly Point[] points;

        // Let's cache the styles created from tool settings (color difference),
        // if a style is not saved, it's no need to dispose of it
        private LineStyle highlightLineStyle;

        private FillStyle highlightFillStyle;

        /// <summary>
        /// Сursor for this tool
        /// </summary>
        private System.Windows.Forms.Cursor cursor;

        /// <summary>
        /// Stays at the default empty rectangle in this class; CursorClip returns it, and
        /// NavigateConfig receives it on mouse release, on creation reset and on moves with no
        /// button.
        /// </summary>
        private readonly System.Drawing.Rectangle cursorClip = default(System.Drawing.Rectangle);

        /// <summary>
        /// Свойства
        /// </summary>
        protected TrendLineProperties parentPropStore;

        /// <summary>
        /// Chart controller resolved on the first snap in ConnectDirectory and reused by later
        /// snaps without being resolved again.
        /// </summary>
        internal BitmapEventArgs lockCache;

        /// <summary>
        /// Scratch buffer for the six snap candidates of one bar (high, open left/right, close
        /// left/right, low), filled again on every snap.
        /// </summary>
        protected Point[] captionEnabled = new Point[6];
        /// <summary>
        /// The (0,0) point, used as a sentinel: MiddlePoint returns it to mean "no middle point",
        /// and the screen conversions treat it as "no position".
        /// </summary>
        protected readonly Point lineList = new Point(0, 0);

        /// <summary>
        /// Last snapped position; ProcessMouseMove measures the mouse distance from it to decide
        /// when a glued drag breaks away.
        /// </summary>
        private Point gluePoint;

        /// <summary>
        /// True while the whole tool is held snapped to a bar after a segment grab near
        /// MiddlePoint; while set, ExtractXmlFile keeps putting the points back to gluedPoints.
        /// </summary>
        private bool isGlueMoving;

        /// <summary>
        /// Copy of the point positions taken when the glue drag began, restored by ExtractXmlFile
        /// while isGlueMoving stays true.
        /// </summary>
        private Point[] gluedPoints;

        /// <summary>
        /// Offsets of each point from the mouse at the moment a segment was grabbed, used to put
        /// the points back relative to the cursor once a glued drag breaks away.
        /// </summary>
        private Vector[] dragOffsets;

        #region Properties Implementation 

        /// <summary>
        /// True while the mouse is over some part of a selected tool or dragging it; ProcessMouseUp
        /// raises PropertyChanged only when this is set.
        /// </summary>
        private bool mouseDirectOver;

        /// <summary>
        /// Same as mouseDirectOver, except that it does not require the tool to be selected.
        /// </summary>
        private bool mouseDirectOverAllStates;

        private bool created;

        private int orderIndex;

        private IChartTool chartTool;

        private bool selected;

        private Period period;

        private Instrument instrument;

        #endregion

        private Point lastMousePos;

        /// <summary>
        /// Number of filled slots in points; it can be below points.Length only while the tool is
        /// being created.
        /// </summary>
        private int pointsCount;

        private bool highlighted;

        private Win32Cursor win32Cursor;

        private bool isGlue;

        /// <summary>
        /// Slot that the next glued point goes into during creation; PrintDevice increments it
        /// after each glued press while the tool is not selected.
        /// </summary>
        private int currentPointIndex;

        /// <summary>
        /// Creates a new tool that has no points yet: the array is sized from the tool type
        /// description, PointsCount stays 0 and Created stays false, so the first press starts
        /// creation.
        /// </summary>
        protected BaseTool(ToolType toolType)
        {
            IToolDescription description = toolType.GetDescription();
            points = new Point[description.Points];
            SelectedPoint = 0;
            // Seeds the cached highlight styles with the color from
            // PartitionInvoker.FreeDatabase(); InsertDeployment later replaces it with the current
            // line color.
            GenerateTextFile(PartitionInvoker.FreeDatabase());
            this.ChartTool = new MenuItemLoaderFunctionType(toolType);
            this.ChartTool.Changed += OnChartToolChanged;
            this.MouseDirectOver = true;
            this.MouseDirectOverAllStates = true;
            // Loads the model's points into the local array through ViewDesigner.FreeDatabase, the
            // same path that is used whenever the chart tool raises Changed.
            this.DisableActivity();
        }

        /// <summary>
        /// Wraps an existing, already created tool: every slot counts as filled and no point,
        /// segment or area is selected.
        /// </summary>
        protected BaseTool(IChartTool chartTool)
        {
            this.ChartTool = chartTool;
            Point[] initialPoints;
            // With instrument-relative positioning the client points are used as they are;
            // otherwise the stored model ChartPoints are converted to X/price points.
            if (chartTool.InstrumentPositioning != null && !this.IsAbsolutePositioning)
            {
                initialPoints = chartTool.ClientPoints;
            }
            else
            {
                initialPoints = RebuildPage(chartTool.Points);
            }

            points = initialPoints;
            this.PointsCount = points.Length;
            this.ChartTool.Changed += OnChartToolChanged;
            this.Created = true;
            this.SelectedPoint = -1;
            this.SelectedSegment = -1;
            this.SelectedArea = -1;
            GenerateTextFile(PartitionInvoker.FreeDatabase());
            this.DisableActivity();
        }

        #region Properties Implementation

        public bool MouseDirectOver
        {
            get
            {
                return this.mouseDirectOver;
            }
            protected set
            {
                this.mouseDirectOver = value;
            }
        }

        public bool MouseDirectOverAllStates
        {
            get
            {
                return this.mouseDirectOverAllStates;
            }
            protected set
            {
                this.mouseDirectOverAllStates = value;
            }
        }

        public bool Created
        {
            get
            {
                return this.created;
            }
            protected set
            {
                this.created = value;
            }
        }

        public int OrderIndex
        {
            get
            {
                return this.orderIndex;
            }
            set
            {
                this.orderIndex = value;
            }
        }

        public IChartTool ChartTool
        {
            get
            {
                return this.chartTool;
            }
            private set
            {
                this.chartTool = value;
            }
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            protected set
            {
                this.selected = value;
            }
        }

        /// <summary>
        /// Created lazily from JoinCommand and cached; because the base JoinCommand returns null,
        /// nothing is cached and every read calls it again.
        /// </summary>
        public System.Windows.Forms.Cursor Cursor
        {
            get
            {
                var toolCursor = this.cursor;
                if (toolCursor == null)
                {
                    toolCursor = this.cursor = this.JoinCommand();
                }

                return toolCursor;
            }
        }

        public System.Drawing.Rectangle CursorClip
        {
            get
            {
                return this.cursorClip;
            }
        }

        /// <summary>
        /// True when there is no instrument positioning or it is time-based; false means relative
        /// positioning, which changes how events are rebuilt and how distances are scaled.
        /// </summary>
        public bool IsAbsolutePositioning
        {
            get
            {
                if (this.ChartTool.InstrumentPositioning != null)
                    return this.ChartTool.InstrumentPositioning.Positioning == Positioning.Time;
                return true;
            }
        }

        public virtual Period Period
        {
            get
            {
                return this.period;
            }
            set
            {
                this.period = value;
            }
        }

        /// <summary>
        /// Тэг позволяет ассоциировать этот инструмент с определенным инструментом 
        /// </summary>
        public virtual Instrument Instrument
        {
            get
            {
                return this.instrument;
            }
            set
            {
                this.instrument = value;
            }
        }

        /// <summary>
        /// Свойства инструмента
        /// </summary>
        public virtual object Properties
        {
            get
            {
                return this.parentPropStore;
            }
        }

        /// <summary>
        /// Точки графического объекта
        /// </summary>
        public virtual Point[] Points
        {
            get
            {
                return this.points;
            }
        }

        /// <summary>
        /// The body and axis renderers come from the shared PackageSettings.reasonLength, while
        /// header and indicator renderers are this instance.
        /// </summary>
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
                return this;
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
                return this;
            }
        }

        public virtual IChartItemRenderer IndicatorHeaderRenderer
        {
            get
            {
                return this;
            }
        }

        public virtual IChartItemRenderer IndicatorYAxisRenderer
        {
            get
            {
                return PackageSettings.reasonLength;
            }
        }

        protected virtual bool IsDrawPointMarks
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Возвращает пиксельные координаты средней, опорной точки инструмента
        /// </summary>
        protected virtual Point MiddlePoint
        {
            // Subclasses that have a central anchor return it here; keeping the (0,0) sentinel
            // turns off the glue drag in ExtractXmlFile.
            get
            {
                return this.lineList;
            }
        }

        protected Point LastMousePos
        {
            get
            {
                return this.lastMousePos;
            }
            set
            {
                this.lastMousePos = value;
            }
        }

        protected int PointsCount
        {
            get
            {
                return this.pointsCount;
            }
            set
            {
                this.pointsCount = value;
            }
        }

        protected bool Highlighted
        {
            get
            {
                return this.highlighted;
            }
            set
            {
                this.highlighted = value;
            }
        }

        protected Win32Cursor Win32Cursor
        {
            get
            {
                return this.win32Cursor;
            }
            set
            {
                this.win32Cursor = value;
            }
        }

        /// <summary>
        /// Выбранная точка трендлайна
        /// </summary>
        protected int SelectedPoint { get; set; }

        /// <summary>
        /// Выбранный сегмент трендлайна
        /// </summary>
        protected int SelectedSegment { get; private set; }

        /// <summary>
        /// Выбранная область инструмента
        /// </summary>
        protected int SelectedArea { get; set; }

        #endregion

        /// <summary>
        /// Ширина бара текущего источника котировок
        /// </summary>
        protected double BarWidth
        {
            get
            {
                // Bar width for the tool's Period, taken from ChartScaleConverter.ShowPane.
                return ChartScaleConverter.ShowPane(Period);
            }
        }

        /// <summary>
        /// Draws the body first, then the point markers on top of it, and the markers only when the
        /// tool is selected and the subclass allows them.
        /// </summary>
        private void DrawTool(Rect bounds, Rect clipBounds, IChartDrawingSurface renderer)
        {
            this.QuoteSymbol(bounds, clipBounds, renderer);
            if (this.Selected)
            {
                if (this.IsDrawPointMarks)
                    this.InsertDeployment(bounds, clipBounds, renderer, parentPropStore.Style);
            }
        }

        protected virtual void QuoteSymbol(Rect bounds, Rect clipBounds, IChartDrawingSurface renderer)
        {
        }

        /// <summary>
        /// Draws a small ellipse from -2 to +2 around each filled point, so slots not yet filled
        /// during creation get no marker; a highlighted tool uses the cached highlight fill.
        /// </summary>
        protected virtual void SearchServer(Rect bounds, Rect clipBounds, IChartDrawingSurface renderer)
        {
            for (var i = 0; i < this.PointsCount; i++)
            {
                Point workingPoint = this.Points[i];
                if (Highlighted)
                {
                    renderer.SetDrawingTools(highlightFillStyle, true);
                }
                else
                {
                    renderer.SetDrawingTools(renderer.FgFillStyle, true);
                }

                renderer.DrawEllipseShape(new PointSegment(workingPoint, new Point(-2, -2)), new PointSegment(workingPoint, new Point(2, 2)), this.IsAbsolutePositioning);
            }
        }

        /// <summary>
        /// ResolveLine first copies the tool's line color into nodeLength, and the highlight styles
        /// are then rebuilt from that color, so markers take on the current line color.
        /// </summary>
        protected void InsertDeployment(Rect bounds, Rect clipBounds, IChartDrawingSurface renderer, LineStyle style)
        {
            this.ResolveLine(renderer, style);
            GenerateTextFile(this.nodeLength.Color);

            this.SearchServer(bounds, clipBounds, renderer);
        }

        /// <summary>
        /// Draws one marker like SearchServer but from a PointSegment, shifted by ±2 through
        /// SplitAddin on copies of the segment, and returns the segment's ClearSymbol point.
        /// </summary>
        protected Point RebuildDomain(PointSegment point, Rect bounds, Rect clipBounds, IChartDrawingSurface renderer)
        {
            if (Highlighted)
            {
                renderer.SetDrawingTools(highlightFillStyle, true);
            }
            else
            {
                renderer.SetDrawingTools(renderer.FgFillStyle, true);
            }

            var start = point;
            start.SplitAddin(-2, -2);
            var end = point;
            end.SplitAddin(2, 2);
            renderer.DrawEllipseShape(start, end, this.IsAbsolutePositioning);

            return point.ClearSymbol;
        }

        /// <summary>
        /// Entry point for drawing; a tool bound to another chart section draws nothing.
        /// </summary>
        public void HideDrive(Rect bounds, Rect clipBounds, IChartDrawingSurface renderer)
        {
            if (!this.UpdateTextFile(renderer.SectionId))
            {
                return;
            }

            this.DrawTool(bounds, clipBounds, renderer);
        }

        /// <summary>
        /// Притягивает точку инструмента к ближайшей точке бара.
        /// </summary>
        /// <param name="context">WPF контекст для инструментов, умеющих обращаться к изображению.</param>
        /// <param name="mouseArgs">Аргумент события мыши.</param>
        /// <param name="pointIndex">Индекс притягиваемой точки.</param>
        protected virtual void ExtractXmlFile(PathProvider context, ChartMouseEvent mouseArgs, int pointIndex = -1)
        {
            // The snapped point is either a bar price point near the mouse or the unchanged mouse
            // position; when nothing snapped there is nothing to do.
            Point workingPoint = this.ConnectDirectory(context, mouseArgs.ShowResource);
            if (mouseArgs.ShowResource == workingPoint)
            {
                return;
            }

            // A caller that already knows which point is being moved (mouse release with a hit
            // point) only replaces that point.
            if (pointIndex >= 0)
            {
                this.Points[pointIndex] = workingPoint;
                this.gluePoint = workingPoint;
                return;
            }

            if (!Created)
            {
                // Checked before the assignment: if every slot still equals the first point, as
                // right after the first press fills both slots, all slots take the snapped point
                // so no slot keeps the raw position.
                bool shouldReplacePoints = this.Points.All(this.IsSameAsFirstPoint);
                this.Points[this.CurrentPointIndex] = workingPoint;
                if (shouldReplacePoints)
                {
                    // Non-trivial case when a new point is used for the first time
                    // and the current point must replace all previous points.
                    for (int i = 0; i < this.Points.Length; i++)
                    {
                        this.Points[i] = workingPoint;
                    }
                }

                this.gluePoint = workingPoint;
            }

            // Есть хотя бы одна точка инструмента, захватываем и двигаем конкретную точку?
            if (this.Selected)
            {
                // For a selected tool a left press snaps the point under the cursor; otherwise a
                // segment grab close to MiddlePoint snaps the whole tool.
                if (mouseArgs.ConnectBookmark == EventMouseButton.Left)
                {
                    int numPoint = this.SelectMenu(context, mouseArgs.ShowResource);
                    if (numPoint >= 0)
                    {
                        this.gluePoint = workingPoint;
                        this.Points[numPoint] = workingPoint;
                    }
                    else
                    {
                        int numSegment = this.ShowVector(context, mouseArgs.ShowResource);
                        if (numSegment >= 0 && !this.isGlueMoving)
                        {
                            // Only tools that override MiddlePoint take part; the base sentinel
                            // skips the glue drag.
                            if (this.MiddlePoint != this.lineList)
                            {
                                // 3.2 is the scaled distance from the mouse to MiddlePoint within
                                // which the whole tool is pulled so that its middle sits on the
                                // snapped bar point.
                                if (AttachOptions(context, mouseArgs.ShowResource, this.MiddlePoint, true) < 3.2)
                                {
                                    // Every point is shifted by the same vector from MiddlePoint
                                    // to the snapped point, and the result is kept in gluedPoints
                                    // so later calls can hold the tool there.
                                    this.gluedPoints = new Point[this.points.Length];
                                    Vector vector = workingPoint - this.MiddlePoint;
                                    for (int i = 0; i < this.points.Length; i++)
                                    {
                                        this.points[i].Offset(vector.X, vector.Y);
                                        this.gluedPoints[i] = new Point(this.points[i].X, this.points[i].Y);
                                    }

                                    this.isGlueMoving = true;
                                    this.gluePoint = workingPoint;
                                    return;
                                }
                            }
                        }

                        // While the glue drag lasts, each call puts the points back to the glued
                        // copy, undoing the mouse-move shift, until ProcessMouseMove breaks the
                        // glue.
                        if (this.isGlueMoving)
                        {
                            for (int i = 0; i < this.gluedPoints.Length; i++)
                            {
                                this.points[i] = new Point(this.gluedPoints[i].X, this.gluedPoints[i].Y);
                            }

                            return;
                        }

                        // Reached when no segment was hit or the tool has no middle point; any
                        // earlier glue state is cleared.
                        this.isGlueMoving = false;
                        this.gluedPoints = null;
                    }
                }
            }
        }


        /// <summary>
        /// Возвращает индекс точки, которую нужно притянуть.
        /// </summary>
        /// <param name="context">WPF контекст для инструментов, умеющих обращаться к изображению.</param>
        /// <param name="mouseArgs">Аргумент события мыши.</param>
        /// <returns></returns>
        protected virtual int CopyTextFile(PathProvider context, ChartMouseEvent mouseArgs)
        {
            // During creation the point just placed is CurrentPointIndex - 1; for a selected tool
            // under a left button the point under the cursor takes over, and -1 means nothing to
            // glue.
            int res = -1;

            if (!Created)
            {
                res = this.CurrentPointIndex - 1;
            }

            if (Selected)
            {
                if (mouseArgs.ConnectBookmark == EventMouseButton.Left)
                {
                    // SelectMenu returns -1 when no point is hit, which replaces the creation
                    // index.
                    res = this.SelectMenu(context, mouseArgs.ShowResource);
                }
            }

            return res;
        }

        public bool ConnectAddin(PathProvider context, ChartMouseEvent mouseArgs)
        {
            // Worked out before the release is handled, because ProcessMouseUp clears
            // SelectedPoint and the selection it reports.
            int selPointIndex = this.CopyTextFile(context, mouseArgs);

            // With relative positioning a new ChartMouseEvent is built from the incoming event's
            // SplitAddin, ShowResource, ConnectBookmark and ShowPane values instead of passing the
            // event on.
            bool isUpdated = this.IsAbsolutePositioning
                           ? this.ExitQueue(context, mouseArgs)
                           : this.ExitQueue(context, new ChartMouseEvent(mouseArgs.SplitAddin, mouseArgs.ShowResource, mouseArgs.ConnectBookmark, mouseArgs.ShowPane));

            // For a selected relative tool the positioning offsets are computed again from the
            // chart area and the first point, so the stored offsets follow the edited position.
            if (!this.IsAbsolutePositioning && Created)
            {
                if (this.Selected)
                {
                    BitmapEventArgs chartArgs = ResolveChartController(context);
                    ChartTool.InstrumentPositioning.CalculateOffsets(chartArgs.ClearAssembly, this.Points[0], ChartTool.InstrumentPositioning.AnglePositioning);
                }
            }

            // Построить инструмент.
            if (IsGlue)
            {
                // Snapping runs only when the release actually finished creation or an edit.
                if (isUpdated)
                {
                    ExtractXmlFile(context, mouseArgs, selPointIndex);
                }
            }

            // Passes CursorClip to DomainStream.FreeDatabase after every release.
            NavigateConfig(this.CursorClip);

            return isUpdated;
        }

        protected bool IsGlue
        {
            get
            {
                return this.isGlue;
            }
            set
            {
                this.isGlue = value;
            }
        }

        protected int CurrentPointIndex
        {
            get
            {
                return this.currentPointIndex;
            }
            set
            {
                this.currentPointIndex = value;
            }
        }

        /// <summary>
        /// Mouse press: on the first press of a new tool the tool is bound to the current section,
        /// so the section check that follows passes.
        /// </summary>
        public bool PrintDevice(PathProvider context, ChartMouseEvent mouseArgs)
        {
            if (!Created)
            {
                if (this.PointsCount == 0)
                {
                    this.BatchBuildBookmark(context);
                }
            }

            // Short-circuit: a press in a section other than the tool's never reaches
            // ProcessMouseDown.
            bool isUpdated = this.UpdateTextFile(context.SectionId)
                && (this.IsAbsolutePositioning ? this.ConnectStore(context, mouseArgs)
                                                     : this.ConnectStore(context,
                                                                      new ChartMouseEvent(
                                                                         mouseArgs.SplitAddin, mouseArgs.ShowResource,
                                                                         mouseArgs.ConnectBookmark, mouseArgs.ShowPane)));

            if (IsGlue)
            {
                if (isUpdated)
                {
                    ExtractXmlFile(context, mouseArgs);
                    if (!this.Selected)
                    {
                        // Each glued press during creation moves on to the next slot; for a
                        // selected tool the index stays where it is.
                        this.CurrentPointIndex++;
                    }
                }
            }

            return isUpdated;
        }

        /// <summary>
        /// Mouse move: with no button it passes CursorClip on; with the left button over a part of
        /// the tool it passes the screen clip rectangle of the chart to DomainStream.FreeDatabase.
        /// </summary>
        public bool ConnectTemplate(PathProvider context, ChartMouseEvent mouseArgs)
        {
            if (mouseArgs.ConnectBookmark == EventMouseButton.None)
                NavigateConfig(CursorClip);

            if (mouseArgs.ConnectBookmark == EventMouseButton.Left)
            {
                if (OpenPciture(context, mouseArgs.ShowResource))
                    DomainStream.FreeDatabase(this.GetCursorClipRectangle(context));
            }

            // The section check is kept here, but EditSymbol runs whether it passes or not, so
            // hover flags and drags change even in another section; only the return value depends
            // on it.
            bool isUpdated = this.UpdateTextFile(context.SectionId);
            var isHandled = this.IsAbsolutePositioning
                               ? this.EditSymbol(context, mouseArgs)
                               : this.EditSymbol(context,
                                                 new ChartMouseEvent(
                                                     mouseArgs.SplitAddin, mouseArgs.ShowResource,
                                                     mouseArgs.ConnectBookmark, mouseArgs.ShowPane));

            // Snapping while moving also reports the tool as New and raises versionList so the
            // chart redraws.
            if (IsGlue)
            {
                if (PointsCount >= 1)
                {
                    if (isUpdated)
                    {
                        if (isHandled)
                        {
                            ExtractXmlFile(context, mouseArgs);
                            ReplaceMenu(new ToolStatusEventArgs(ToolStatus.New));
                            TestToolbox(EventArgs.Empty);
                        }
                    }
                }
            }

            // In another section the move is never reported as handled.
            if (isUpdated)
                return isHandled;

            return false;
        }

        /// <summary>
        /// Only binds an unbound tool to the current section and never reports the event as
        /// handled.
        /// </summary>
        public bool UncheckEmulator(PathProvider context, ChartMouseEvent mouseArgs)
        {
            this.BatchBuildBookmark(context);
            return false;
        }

        /// <summary>
        /// A click goes to ProcessClick, with the event rebuilt for relative positioning as in
        /// ConnectAddin.
        /// </summary>
        public bool HideSolution(PathProvider context, ChartMouseEvent mouseArgs)
        {
            if (!this.IsAbsolutePositioning)
            {
                return this.RemoveActivity(context, new ChartMouseEvent(mouseArgs.SplitAddin, mouseArgs.ShowResource, mouseArgs.ConnectBookmark, mouseArgs.ShowPane));
            }
            return this.RemoveActivity(context, mouseArgs);
        }

        /// <summary>
        /// The four dispatch methods below are the override points for subclasses; the base ones
        /// call the private Process* methods, and only the release path checks the section here.
        /// </summary>
        protected virtual bool ExitQueue(PathProvider context, ChartMouseEvent mouseArgs)
        {
            if (!UpdateTextFile(context.SectionId))
            {
                return false;
            }

            return this.ProcessMouseUp(context, mouseArgs);
        }

        protected virtual bool ConnectStore(PathProvider context, ChartMouseEvent mouseArgs)
        {
            return
            ProcessMouseDown(context, mouseArgs);
        }

        protected virtual bool EditSymbol(PathProvider context, ChartMouseEvent mouseArgs)
        {
            return ProcessMouseMove(context, mouseArgs);
        }

        protected virtual bool RemoveActivity(PathProvider context, ChartMouseEvent mouseArgs)
        {
            return ProcessClick(context, mouseArgs);
        }

        /// <summary>
        /// Clears the point and segment selection and restarts glued placement at slot 0, then
        /// reports Rebuilt. PointsCount and the points themselves are left as they are.
        /// </summary>
        private void ResetCreation()
        {
            SelectedPoint = -1;
            SelectedSegment = -1;
            this.CurrentPointIndex = 0;
            NavigateConfig(this.CursorClip);
            this.ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Rebuilt));
        }

        // Returns true in the case of creation (including dragging points around).
        private bool ProcessMouseDown(PathProvider context, ChartMouseEvent mouseArgs)
        {
            // Shift only matters for a created, selected tool under the left button, where it lets
            // a press on a point fall through to the segment test.
            bool shiftPressed = this.Created && this.Selected && mouseArgs.ConnectBookmark == EventMouseButton.Left && (mouseArgs.ShowPane == EventMouseKey.LShift || mouseArgs.ShowPane == EventMouseKey.RShift);

            // A right press during creation cancels the in-progress placement through
            // ResetCreation.
            if (!this.Created && (mouseArgs.ConnectBookmark == EventMouseButton.Right))
            {
                this.ResetCreation();
               return true;
            }

            // The first press fills slot 0 and, if the tool has more, slot 1 as the rubber-band
            // point that ProcessMouseMove follows. A two-point tool therefore has PointsCount 2
            // after one press, and a one-point tool has 1.
            if (PointsCount == 0)  // Click on a chart creates the first point
            {
                this.points[PointsCount++] = mouseArgs.ShowResource;
                if (PointsCount < this.points.Length)
                {
                    this.points[PointsCount++] = mouseArgs.ShowResource; // Second point
                }

                return true;
            }

            if (PointsCount > 1)
            {
                if (this.Created)
                {
                    // There is at least one point and tool is selected.
                    if (this.Selected)
                    {
                        this.LastMousePos = mouseArgs.ShowResource;
                        this.SelectedPoint = this.SelectMenu(context, mouseArgs.ShowResource);
                        // Dragging a single point takes priority over dragging a segment unless
                        // shift is held.
                        if (SelectedPoint >= 0 && !shiftPressed)
                        {
                            return true;
                        }

                        this.SelectedSegment = this.ShowVector(context, mouseArgs.ShowResource);
                        if (this.SelectedSegment >= 0)
                        {
                            // When glue is on, the offsets from the press point to every point are
                            // recorded so a glued drag can later put the tool back under the
                            // cursor.
                            if (IsGlue)
                                this.StoreDragOffsets(mouseArgs.ShowResource);
                            return true;
                        }
                    }
                }
            }

            // Areas are tested last, so a point or segment hit wins over an area hit.
            if (PointsCount > 0)
            {
                if (this.Created)
                {
                    // There is at least one point and tool is selected.
                    if (this.Selected)
                    {
                        this.LastMousePos = mouseArgs.ShowResource;
                        this.SelectedArea = this.TestOutline(context, mouseArgs.ShowResource);
                        if (this.SelectedArea >= 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Example: points (100,50) and (200,80) with the press at (150,65) give offsets (-50,-15)
        /// and (50,15).
        /// </summary>
        private void StoreDragOffsets(Point origin)
        {
            this.dragOffsets = new Vector[this.PointsCount];
            for (int i = 0; i < this.dragOffsets.Length; i++)
            {
                this.dragOffsets[i] = this.Points[i] - origin;
            }
        }

        /// <summary>
        /// Mouse release: returns true when a creation finished or an edit drag ended.
        /// </summary>
        private bool ProcessMouseUp(PathProvider context, ChartMouseEvent mouseArgs)
        {
            // true - закончено
            if (points.Length == this.PointsCount)
            {
                // When every slot is filled the first release finishes creation; for a two-point
                // tool this is already the release after the first press, since that press filled
                // both slots.
                if (!this.Created)
                {
                    this.QuotePage();
                    return true;
                }
            }

            if (this.Created)
            {
                // An edit ends when a point or segment was grabbed, or an area is under the
                // cursor, and the mouse is over the selected tool.
                if (this.SelectedPoint >= 0 || this.SelectedSegment >= 0 || this.TestOutline(context, mouseArgs.ShowResource) >= 0)
                {
                    if (this.MouseDirectOver)
                    {
                        // The property name passed comes from OutlineService.FreeDatabase(10624);
                        // listeners learn that the points changed, and all selections are cleared
                        // after the drag.
                        this.ProcessPlugin(new System.ComponentModel.PropertyChangedEventArgs(OutlineService.FreeDatabase(10624)));

                        this.SelectedPoint = -1;
                        this.SelectedSegment = -1;
                        this.SelectedArea = -1;

                        return true;
                    }
                }
            }

            return false;
        }

        // Отображение точек при создании и редактирование по координатам
        // Работает для добавления рисуемых мышью графических объектов
        private bool ProcessMouseMove(PathProvider context, ChartMouseEvent mouseArgs)
        {
            // Nothing to follow before the first press, but the move still counts as handled.
            if (PointsCount == 0)
            {
                return true;
            }

            // Hover flags are worked out again on every move: cleared here and set again below
            // only if a part of the tool is under the cursor.
            this.MouseDirectOver = false;
            this.MouseDirectOverAllStates = false;

            // All three hit tests run before any branch, so each of the branches below works with
            // the same cursor position.
            int numOutline = this.TestOutline(context, mouseArgs.ShowResource);
            int numSegment = this.ShowVector(context, mouseArgs.ShowResource);
            int numPoint = this.SelectMenu(context, mouseArgs.ShowResource);
            // Инструмент создан и при клике выбрал есть.
            if (this.Created)
            {
                if (numOutline > -1 || numSegment > -1 || numPoint > -1)
                {
                    this.MouseDirectOverAllStates = true;
                    if (this.Selected)
                        this.MouseDirectOver = true;
                }
            }

            // Инструмент выбран (один клик после создания или редактирования по координатам)
            // И сейчас НЕ двигается
            //и не выбрана точка для движения (но мышь выбирает инструмент)
            if (mouseArgs.ConnectBookmark != EventMouseButton.Left)
            {
                // Without the left button a selected, highlighted tool loses its highlight once
                // the cursor leaves every part of it, and listeners are asked to redraw.
                if (this.Highlighted && this.PointsCount >= 2)
                {
                    if (this.Created)
                    {
                        // There is at least one point and tool is selected.
                        if (this.Selected && numSegment < 0 && numPoint < 0 && numOutline < 0)
                        {
                            this.Highlighted = false;
                            TestToolbox(EventArgs.Empty);
                        }
                    }
                }
            }

            if (mouseArgs.ConnectBookmark != EventMouseButton.Left)
            {
                // The highlight comes on only over a point or segment; an area alone does not
                // highlight the tool.
                if (!this.Highlighted && this.PointsCount >= 2 && this.Created)
                {
                    // There is at least one point and tool is selected.
                    if (this.Selected)
                    {
                        if (numSegment >= 0 || numPoint >= 0)
                        {
                            this.Highlighted = true;
                            TestToolbox(EventArgs.Empty);
                        }
                    }
                }
            }

            // New tool is being created.
            if (PointsCount >= 2)
            {
                // During creation the last filled slot follows the cursor, so the shape is
                // previewed live.
                if (!this.Created)
                {
                    // The tool allows new point creation.
                    this.points[PointsCount - 1] = mouseArgs.ShowResource;
                    ReplaceMenu(new ToolStatusEventArgs(ToolStatus.New));
                    TestToolbox(EventArgs.Empty);
                    return true;
                }
            }

            // Возможность редактирования по координатам.
            // Одна из точек изменена.
            if (PointsCount >= 2)
            {
                if (this.Created)
                {
                    // There is at least one point and tool is selected.
                    if (this.SelectedPoint >= 0)
                    {
                        // A single point drag moves only the grabbed point to the cursor.
                        if (mouseArgs.ConnectBookmark == EventMouseButton.Left)
                        {
                            this.MouseDirectOverAllStates = true;
                            if (this.Selected)
                            {
                                this.MouseDirectOver = true;
                                this.points[this.SelectedPoint] = mouseArgs.ShowResource;
                                TestToolbox(EventArgs.Empty);
                                return true;
                            }
                        }
                    }
                }
            }

            // Точки добавлены и есть массивы точек для движения
            // Сегменты изменены
            // Область изменена
            // Изменяем все точки сразу, двигая инструмент таким образом
            if (PointsCount >= 2 && SelectedSegment >= 0 || PointsCount >= 1 && SelectedArea >= 0)
            {
                // The tool is created.
                if (this.Created && mouseArgs.ConnectBookmark == EventMouseButton.Left)
                {
                    // Reached for a created tool under the left button when (PointsCount >= 2 and
                    // a segment is grabbed) or (PointsCount >= 1 and an area is grabbed), since &&
                    // binds tighter than ||.
                    this.MouseDirectOverAllStates = true;
                    if (this.Selected)
                    {
                        this.MouseDirectOver = true;

                        // Every point is shifted by the mouse delta since the last event. Example:
                        // LastMousePos (150,65) and mouse (160,70) move each point by (10,5).
                        var vector = mouseArgs.ShowResource - this.LastMousePos;
                        for (int i = 0; i < this.points.Length; i++)
                        {
                            this.points[i].Offset(vector.X, vector.Y);
                        }

                        this.LastMousePos = mouseArgs.ShowResource;

                        // A glued drag holds until the cursor is more than 3 scaled units from
                        // gluePoint.
                        if (this.isGlueMoving)
                        {
                            double dist = AttachOptions(context, mouseArgs.ShowResource, gluePoint);
                            // On breakaway each point is put at the cursor plus its stored offset;
                            // with the offsets (-50,-15), (50,15) and the mouse at (160,70) the
                            // points become (110,55) and (210,85).
                            if (dist > 3)
                            {
                                Point workingPoint = mouseArgs.ShowResource;
                                for (int i = 0; i < this.dragOffsets.Length; i++)
                                {
                                    workingPoint.Offset(this.dragOffsets[i].X, this.dragOffsets[i].Y);
                                    this.points[i] = workingPoint;
                                    workingPoint = mouseArgs.ShowResource;
                                }

                                this.isGlueMoving = false;
                            }
                        }

                        this.TestToolbox(EventArgs.Empty);

                        return true;
                    }
                }
            }

            return false;
        }

        // Editing mode
        private bool ProcessClick(PathProvider context, ChartMouseEvent mouseArgs)
        {
            // A tool in another section or a locked tool ignores clicks.
            if (!this.UpdateTextFile(context.SectionId) // Инструмент уже был создан и заблокирован 
                || this.ChartTool.Properties.IsLocked)
            {
                return false;
            }

            if (mouseArgs.ConnectBookmark != EventMouseButton.Left)
            {
                return false;
            }

            // A left click on any point, segment or area toggles selection; parts are tested in
            // that order and the first hit wins.
            int selPointIndex = this.SelectMenu(context, mouseArgs.ShowResource);
            if (selPointIndex >= 0)
            {
                this.BatchBuildBuilder();
                return true;
            }

            int selSegmentIndex = this.ShowVector(context, mouseArgs.ShowResource);
            if (selSegmentIndex >= 0)
            {
                this.BatchBuildBuilder();
                return true;
            }

            int selAreaIndex = this.TestOutline(context, mouseArgs.ShowResource);
            if (selAreaIndex >= 0)
            {
                this.BatchBuildBuilder();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Key-up hook; the base tool ignores it.
        /// </summary>
        public virtual bool SplitImage(PathProvider context, ChartKeyEvent keyArgs)
        {
            return false;
        }

        public bool ChangeServer(PathProvider context, ChartKeyEvent keyArgs)
        {
            return this.ViewEditor(context, keyArgs);
        }

        protected virtual bool ViewEditor(PathProvider context, ChartKeyEvent keyArgs)
        {
            return this.ProcessKeyDown(context, keyArgs);
        }

        /// <summary>
        /// Delete clears the selection and the placement index through ResetCreation. False is
        /// returned even then, so the key is still passed on as not handled.
        /// </summary>
        private bool ProcessKeyDown(PathProvider context, ChartKeyEvent keyArgs)
        {
            // Удаление всех точек инструмента по клавише Delete
            if (keyArgs.FreeDatabase == Key.Delete)
            {
                this.ResetCreation();
            }

            return false;
        }

        /// <summary>
        /// Any change on the model reloads points and properties from it, dropping unsaved local
        /// edits.
        /// </summary>
        private void OnChartToolChanged(object sender, EventArgs args)
        {
            DisableActivity();
        }

        /// <summary>
        /// The three raisers below copy the delegate into a local first, so a handler removed
        /// between the null check and the call does not cause a null call.
        /// </summary>
        protected virtual void ReplaceMenu(ToolStatusEventArgs args)
        {
            EventHandler<ToolStatusEventArgs> handler = this.propStore;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        protected virtual void TestToolbox(EventArgs args)
        {
            EventHandler handler = this.versionList;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        protected virtual void ProcessPlugin(System.ComponentModel.PropertyChangedEventArgs args)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Проверяет выбрана ли точка трендлайна курсором.
        /// </summary>
        /// <param name="context">WPF контекст для инструментов, умеющих обращаться к изображению.</param>
        /// <param name="point">Указатель мыши.</param>
        /// <returns>Порядковый номер точки трендлайна.</returns>
        protected virtual int SelectMenu(PathProvider context, Point point)
        {
            // Returns the first point whose scaled distance to the cursor is below 3, so when
            // points overlap the lowest index wins.
            for (int i = 0; i < this.Points.Length; i++)
            {
                Point workingPoint = this.Points[i];
                double dist = AttachOptions(context, point, workingPoint);
                if (dist < versionCollection)
                {
                    return i;
                }
            }

            return -1;
        }

        protected virtual int ShowVector(PathProvider context, Point point)
        {
            // Segment i runs from point i to point i+1; a tool with N points has N - 1 segments.
            for (int i = 0; i < this.Points.Length - 1; i++)
            {
                Point curPoint = this.Points[i];
                Point nextPoint = this.Points[i + 1];
                double minX = Math.Min(curPoint.X, nextPoint.X);
                double maxX = Math.Max(curPoint.X, nextPoint.X);
                // The cursor must lie within the segment's X span, which keeps hits off the
                // extension of the line past its ends.
                if (point.X >= minX && point.X <= maxX)
                {
                    double dist = AttachOptions(context, point, curPoint, nextPoint, this.IsAbsolutePositioning);
                    // The distance is squared before the compare, so the hit band is about 1.73
                    // units around the line. With relative positioning the distance is not scaled.
                    if (dist * dist < versionCollection)
                        return i;
                }
            }

            return -1;
        }

        // Некоторые нетривиальные инструменты могут содержать дополнительные сегменты внутри
        protected virtual int TestOutline(PathProvider context, Point point)
        {
            // -1 - область не выбрана
            return -1;
        }

        /// <summary>
        /// True only if the tool's TrendLineProperties are bound to this section; an unbound tool
        /// matches only Guid.Empty, and tools without TrendLineProperties never match.
        /// </summary>
        protected virtual bool UpdateTextFile(Guid sectionId)
        {
            if (this.Properties != null)
            {
                var trendLineProperties = this.Properties as TrendLineProperties;
                if (trendLineProperties != null)
                {
                    if (!trendLineProperties.ChartSectionId.HasValue)
                        if (sectionId == Guid.Empty)
                            return true;

                    if (trendLineProperties.ChartSectionId.HasValue)
                        return trendLineProperties.ChartSectionId.Value == sectionId;

                    return false;
                }
            }

            return false;
        }

        // Проверка на щелчок
        protected virtual bool OpenPciture(PathProvider context, Point point)
        {
            // True when the cursor is over an area, a point or a segment.
            if (this.TestOutline(context, point) >= 0 || this.SelectMenu(context, point) >= 0 || this.ShowVector(context, point) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cursor for this tool
        /// </summary>
        protected virtual System.Windows.Forms.Cursor JoinCommand()
        {
            // Subclasses return their cursor; the Cursor property caches any non-null result.
            return null;
        }

        /// <summary>
        /// Обновить свойства трендлайна перед сохранением
        /// </summary>
        public virtual void ToggleDeployment()
        {
            // Writes local state into the model before saving: points as time/price ChartPoints,
            // the z-order, and the properties through ExtractMethod.
            if (this.ChartTool != null)
            {
                this.ChartTool.Points.Set(RebuildPage(Points));
                ChartTool.Order = this.OrderIndex;
                if (parentPropStore != null)
                    this.parentPropStore.ExtractMethod(this.ChartTool.Properties);
            }
        }

        public virtual void DisableActivity()
        {
            if (this.ChartTool != null)
            {
                // The reverse of ToggleDeployment: model points are converted and copied into the
                // existing array, which keeps its length, and the properties are loaded through
                // DisconnectPciture.
                ViewDesigner.FreeDatabase(RebuildPage(this.ChartTool.Points), this.points, this.points.Length);
                if (parentPropStore != null)
                    this.parentPropStore.DisconnectPciture(this.ChartTool.Properties);
            }
        }

        public virtual System.Drawing.Rectangle GetCursorClipRectangle(PathProvider context)
        {
            // A ChartRenderBlock uses its own block bounds; other contexts use the body rectangle
            // of the chart control. ResolveChartController throws rather than return null.
            BitmapEventArgs chartArgs = ResolveChartController(context);
            if (chartArgs != null)
            {
                var scope = context as ChartRenderBlock;
                // A ChartRenderBlock context supplies its own area. Otherwise the chart control's body
                // rectangle is used, and the control is expected to be a ChartRenderControl.
                var workingRectangle = scope != null ? scope.BlockBounds : ((ChartRenderControl)chartArgs.Control.ChartControl).BodyRectangle;
                return GetCursorClipRectangle(chartArgs.Control.ChartControl, workingRectangle);
            }

            throw Pane.FreeDatabase(OutlineService.FreeDatabase(10637));
        }

        public virtual DoubleRange DisconnectPartition(DoubleRange stream)
        {
            // The base tool returns DoubleRange.versionList for any input range; subclasses
            // override both range methods.
            return DoubleRange.versionList;
        }

        public virtual DoubleRange ReplaceProject(DoubleRange stream)
        {
            return DoubleRange.versionList;
        }

        public virtual void ViewPath()
        {
            if (ChartTool != null)
            {
                // An indicator tool that is not selected is left alone, so this call can only
                // deselect an indicator tool; other tools are toggled.
                if (ChartTool.Properties.IsIndicator && !Selected)
                    return;
            }

            this.BatchBuildBuilder();
        }

        protected void GenerateTextFile(Color color)
        {
            // Style objects are rebuilt only when the color changes, so repeated draws in the same
            // color reuse the cached instances.
            if (this.highlightLineStyle == null || this.highlightLineStyle.Color != color)
            {
                this.highlightLineStyle = new LineStyle { Color = color };
            }

            if (this.highlightFillStyle == null || this.highlightFillStyle.Color != color)
            {
                this.highlightFillStyle = new FillStyle { Color = color };
            }
        }

        protected void ResolveLine(IChartDrawingSurface renderer, LineStyle style)
        {
            Color color = this.nodeLength.Color;
            int width = this.nodeLength.Width;
            // The shared style is changed only when the color or width differs, then set on the
            // renderer for the markers.
            if (!color.Equals(style.Color) || !width.Equals(style.Width))
            {
                // Обновить стиль инструмента перед рисованием, в случае каких-либо изменений.
                this.nodeLength.Color = style.Color;
                this.nodeLength.Width = style.Width;
            }

            renderer.SetDrawingTools(this.nodeLength, true);
        }

        protected void ResolveOptions()
        {
            this.SelectedPoint = -1;
            this.SelectedSegment = -1;
            this.SelectedArea = -1;
        }

        protected void QuotePage()
        {
            // Ends creation: the tool becomes Created, all selections clear, the placement index
            // restarts and the hover flags clear before Created is reported.
            this.Created = true;

            this.ResolveOptions();

            this.CurrentPointIndex = 0;

            this.MouseDirectOver = false;
            this.MouseDirectOverAllStates = false;

            // To finish
            this.ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Created));
        }

        protected void BatchBuildBookmark(PathProvider context)
        {
            if (this.Properties != null)
            {
                var trendLineProperties = this.Properties as TrendLineProperties;
                if (trendLineProperties != null)
                {
                    // Binds the tool to the section of the first chart area it is used in; later
                    // calls keep the existing binding.
                    if (!trendLineProperties.ChartSectionId.HasValue)
                        trendLineProperties.ChartSectionId = context.SectionId;
                }
            }
        }

        protected static ChartPoint EditView(Point point)
        {
            // X is a tick-resolution chart X converted to a time; Y is the price unchanged.
            DateTime time = ChartScaleConverter.SearchStream(point.X, PeriodType.Tick);
            var price = point.Y;
            return new ChartPoint(time, price);
        }

        protected static Point EditView(ChartPoint chartPoint)
        {
            // Inverse of the ChartPoint conversion above: time back to an X value at tick
            // resolution, price unchanged.
            double x = ChartScaleConverter.PublishProject(chartPoint.Time, PeriodType.Tick);
            double price = chartPoint.Price;
            return new Point(x, price);
        }

        protected static Point[] RebuildPage(IEnumerable<ChartPoint> chartPoints)
        {
            // Method-group overloads pick the direction: ChartPoints become Points here, Points
            // become ChartPoints in the next overload.
            return chartPoints.Select(EditView).ToArray();
        }

        protected internal static ChartPoint[] RebuildPage(IEnumerable<Point> modelPoints)
        {
            return modelPoints.Select(EditView).ToArray();
        }

        private double IndexToX(int index)
        {
            // Chart X of bar number index for the tool's own Period.
            return ChartScaleConverter.PublishProject(GarsaVik.Model.Client.Chart.TimeConverter.IndexToDateTime(index, this.Period), this.Period.Type);
        }

        protected Point ConnectDirectory(PathProvider context, Point mousePoint)
        {
            // The controller is resolved from the first context seen and reused by every later
            // snap.
            if (this.lockCache == null)
            {
                this.lockCache = ResolveChartController(context);
            }

            var span = this.lockCache.Control.ViewModel as DatabaseToken;
            if (span != null)
            {
                // Snapping needs a DatabaseToken view model; with any other view model the mouse
                // point is returned unchanged.
                int barIndex = span.AddDialog(mousePoint.X);

                // Check if there is such point, if yes then zero bar otherwise return initial point.
                Bar bar = span.Rates.DisconnectComponent(barIndex);
                if (bar != null && !bar.IsEmpty)
                {
                    // num is the X distance between two neighbouring bars, and width scales it by
                    // the ratio of ClearAssembly width to body width.
                    double num = this.IndexToX(1) - this.IndexToX(0);
                    double width = this.lockCache.ClearAssembly.Width / this.lockCache.Control.BodyBounds.Width * num;
                    // Half the candle body in pixels: width 10 gives (int)3.5 = 3, and since 3 * 2
                    // + 1 = 7 < 10 it stays 3. It is reduced by one only when the body plus its
                    // centre column would fill the whole bar.
                    int halfWidth = (int)(width * 0.35);
                    if (halfWidth * 2 + 1 >= width)
                    {
                        halfWidth--;
                    }

                    double x = ChartScaleConverter.PublishProject(GarsaVik.Model.Client.Chart.TimeConverter.IndexToDateTime(barIndex, span.Period), span.Period.Type);
                    double leftX = this.lockCache.UpdateNode.UnregisterWindow(this.lockCache.UpdateNode.ExtractAction(new PointSegment(x, bar.Open, -halfWidth, 0)));
                    double rightX = this.lockCache.UpdateNode.UnregisterWindow(this.lockCache.UpdateNode.ExtractAction(new PointSegment(x, bar.Open, halfWidth, 0)));
                    // Six candidates: high at the bar centre, open and close at the left and right
                    // body edges, and low at the centre.
                    this.captionEnabled[0] = new Point(x, bar.High);
                    this.captionEnabled[1] = new Point(leftX, bar.Open);
                    this.captionEnabled[2] = new Point(rightX, bar.Open);
                    this.captionEnabled[3] = new Point(leftX, bar.Close);
                    this.captionEnabled[4] = new Point(rightX, bar.Close);
                    this.captionEnabled[5] = new Point(x, bar.Low);
                    foreach (var tmp in this.captionEnabled)
                    {
                        double dist = AttachOptions(context, mousePoint, tmp);
                        // The first candidate within 10 scaled units of the mouse wins, in the
                        // order high, open, close, low.
                        if (dist < 10)
                        {
                            var workPoint = tmp;
                            return workPoint;
                        }
                    }
                }
            }

            // Returned when the view model, the bar or the candidates give no snap; ExtractXmlFile
            // checks for this to skip snapping.
            return mousePoint;
        }

        internal static double AttachOptions(PathProvider context, Point first, Point second, bool scale = true)
        {
            // Euclidean distance after scaling each axis by the context's QuoteStub and
            // ListComponent factors. Example: dx 2 and dy 1 with factors 1.5 and 2 give sqrt(9 +
            // 4), about 3.61.
            double dx = first.X - second.X;
            double dy = first.Y - second.Y;
            if (scale)
            {
                dx *= context.QuoteStub;
                dy *= context.ListComponent;
            }

            return Math.Sqrt(dx * dx + dy * dy);
        }

        internal static BitmapEventArgs ResolveChartController(PathProvider context)
        {
            // Accepts a BitmapEventArgs as it is, or takes the controller of a ChartRenderBlock's
            // owner control.
            if (context != null)
            {
                var chartArgs = context as BitmapEventArgs;
                if (chartArgs != null)
                {
                    return chartArgs;
                }

                var scope = context as ChartRenderBlock;
                if (scope != null)
                {
                    return ((ChartRenderControl)scope.OwnerControl).Controller;
                }

                // Only BitmapEventArgs or ChartRenderBlock contexts are supported. Any other context
                // throws, and so does a null one.
                throw QueueLayout.FreeDatabase(OutlineService.FreeDatabase(10652));
            }
            throw Pane.FreeDatabase(OutlineService.FreeDatabase(10701));
        }

        internal static double AttachOptions(PathProvider context, Point point, Point lineStart, Point lineEnd, bool scale = true)
        {
            double ab = AttachOptions(context, point, lineStart, scale);
            double ca = AttachOptions(context, point, lineEnd, scale);
            double bc = AttachOptions(context, lineStart, lineEnd, scale);
            // Heron's formula gives the triangle area, and twice the area over the base is the
            // distance to the line. Example: point (0,3), line (0,0)-(4,0): sides 3, 5, 4, s = 6,
            // area 6, distance 3. Equal end points give 0/0, NaN, which no threshold compare
            // accepts.
            double s = (ab + ca + bc) / 2.0;
            double distanceToLine = Math.Sqrt(s * (s - ab) * (s - ca) * (s - bc));
            return 2.0 * distanceToLine / bc;
        }

        public static System.Drawing.Rectangle GetCursorClipRectangle(System.Windows.Forms.Control control, System.Drawing.Rectangle bounds)
        {
            // The rectangle is first passed by reference to ToolboxEditor.FreeDatabase with -10,
            // -10, then its top-left corner is converted to screen coordinates; width and height
            // keep their values.
            ToolboxEditor.FreeDatabase(ref bounds, -10, -10);
            System.Drawing.Point point = new System.Drawing.Point(bounds.X, bounds.Y);
            System.Drawing.Point clientLocation = control.PointToScreen(point);
            bounds.X = clientLocation.X;
            System.Drawing.Point screenLocation = control.PointToScreen(point);
            bounds.Y = screenLocation.Y;
            return bounds;
        }

        public static void NavigateConfig(System.Drawing.Rectangle clip)
        {
            // Applies the given clip rectangle through DomainStream.FreeDatabase; static, so it
            // does not depend on the tool's state.
            DomainStream.FreeDatabase(clip);
        }

        public void BatchBuildBuilder()
        {
            // Toggles selection, notifies listeners and attaches or detaches the properties
            // handler, then drops any grabbed point or segment.
            Selected = !Selected;
            this.OnSelectionChanged();

            this.SelectedPoint = -1;
            this.SelectedSegment = -1;
        }

        public bool DetachEditor(Point point, bool flag = false)
        {
            // Appends one point programmatically and reports true once every slot is filled; extra
            // calls after that change nothing.
            if (this.PointsCount < this.points.Length)
            {
                this.points[this.PointsCount++] = point;
            }

            return this.PointsCount >= this.points.Length;
        }

        public void LoadForm(int index, Point point)
        {
            // Overwrites one slot without touching PointsCount; the index must lie inside the
            // fixed point array.
            this.points[index] = point;
        }

        public void Dispose()
        {
            // Detaches from the model's Changed event so the model no longer holds a reference
            // that reaches this tool.
            ChartTool.Changed -= this.OnChartToolChanged;
            if (this.Win32Cursor != null)
            {
                this.Win32Cursor.Dispose();
            }
        }

        private static Point ClipLeft(Rect bounds, Point first, Point second)
        {
            // The left-most end is clipped to bounds.Left by linear interpolation along the line.
            // Example: (-10,0) to (10,20) with Left 0 gives (0,10).
            var child = first.X < second.X ? first : second;
            if (child.X < bounds.Left)
            {
                var parent = second.X > first.X ? second : first;
                double y;
                double x = parent.X;
                // Both ends at the same X would divide by zero, so the left point's Y is kept
                // instead.
                y = x.Equals(child.X) ? child.Y : child.Y + (parent.Y - child.Y) * (bounds.Left - child.X) / (parent.X - child.X);
                return new Point(bounds.Left, y);
            }

            return child;
        }

        private static Point ClipRight(Rect bounds, Point first, Point second)
        {
            // Mirror of ClipLeft for the right-most end against bounds.Right.
            var child = second.X > first.X ? second : first;
            if (child.X > bounds.Right)
            {
                var parent = first.X < second.X ? first : second;
                double y;
                double x = parent.X;
                y = x.Equals(child.X) ? child.Y : child.Y + (parent.Y - child.Y) * (bounds.Right - child.X) / (parent.X - child.X);

                return new Point(bounds.Right, y);
            }
            return child;
        }

        protected void HideProject(Rect bounds, IChartDrawingSurface renderer, Point first, Point second)
        {
            // Clips only along X before drawing; Y outside the bounds is left to the renderer.
            renderer.DrawLineSegment(ClipLeft(bounds, first, second), ClipRight(bounds, first, second), this.IsAbsolutePositioning);
        }

        /// <summary>
        /// Raised with the tool's status: New during creation previews, Created when creation ends,
        /// Rebuilt on reset.
        /// </summary>
        public event EventHandler<ToolStatusEventArgs> propStore;

        /// <summary>
        /// Raised whenever the tool needs to be redrawn: highlight changes, point moves, drags and
        /// selection changes.
        /// </summary>
        public event EventHandler versionList;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void TestWindow(object sender, TrendLineProperties properties)
        {

        }

        private void OnSelectionChanged()
        {
            TestToolbox(EventArgs.Empty);
            this.ProcessPlugin(new System.ComponentModel.PropertyChangedEventArgs(OutlineService.FreeDatabase(10728)));

            // The handler is attached on select and detached on deselect, so property events reach
            // TestWindow only while the tool is selected.
            if (Selected)
            {
                ((TrendLineProperties)this.Properties).versionList += TestWindow;
            }
            else
            {
                ((TrendLineProperties)this.Properties).versionList -= TestWindow; // В случае отмены выделения
            }
        }

        protected Point ReduceDisk(PathProvider context, Point point, bool convert = true)
        {
            BitmapEventArgs e = ResolveChartController(context);
            // Model-to-screen conversion for the context's chart; the convert flag false skips the
            // model-to-client step.
            return ModelToScreen(context, e, point, convert);
        }

        protected Point EditAspect(PathProvider context, Point point, bool convert = true)
        {
            BitmapEventArgs e = ResolveChartController(context);
            // Screen-to-model conversion for the context's chart; with convert false the screen
            // point is returned unchanged unless it is the (0,0) sentinel.
            return ScreenToModel(context, e, point, convert);
        }

        private Point ModelToScreen(PathProvider context, BitmapEventArgs chartArgs, Point modelPoint, bool convert = true)
        {
            Point point = modelPoint;
            if (convert)
            {
                // The control converts the model point to client pixels; a ChartRenderBlock then
                // replaces Y with its own scaled value.
                point = chartArgs.Control.BuildActivator(modelPoint);
                ChartRenderBlock ctrl = context as ChartRenderBlock;
                if (ctrl != null)
                {
                    // For a ChartRenderBlock, Y is recomputed from the model value with the scope's scale
                    // and offsets, instead of using the control's conversion.
                    point.Y = ClearDirectory(ctrl, chartArgs, modelPoint.Y);
                }
            }

            // The (0,0) sentinel is returned as it is instead of being mapped to the screen.
            if (point != this.lineList)
            {
                System.Drawing.Point targetPoint = chartArgs.Control.ChartControl.PointToScreen(new System.Drawing.Point((int)point.X, (int)point.Y));
                return new Point(targetPoint.X, targetPoint.Y);
            }

            return this.lineList;
        }

        private Point ScreenToModel(PathProvider context, BitmapEventArgs chartArgs, Point screenPoint, bool convert = true)
        {
            Point point = screenPoint;
            if (convert)
            {
                // Screen to client pixels, truncating to int, then client to model through the
                // control.
                System.Drawing.Point targetPoint = chartArgs.Control.ChartControl.PointToClient(new System.Drawing.Point((int)screenPoint.X, (int)screenPoint.Y));
                point = chartArgs.Control.IncreaseAssistant(new Point(targetPoint.X, targetPoint.Y));

                var ctrl = context as ChartRenderBlock;
                if (ctrl != null)
                {
                    point.Y = ChangeToolbar(ctrl, chartArgs, targetPoint.Y);
                    return point;
                }
            }

            // A (0,0) result outside a ChartRenderBlock is treated as a failed conversion and
            // throws.
            if (point != this.lineList)
            {
                return point;
            }

            throw QueueLayout.FreeDatabase(OutlineService.FreeDatabase(10745));
        }

        internal double ClearDirectory(ChartRenderBlock scope, BitmapEventArgs chartArgs, double value)
        {
            Rect drawArea = scope.ScreenRect;
            // Model Y to pixels: value times scale plus OriginY plus the
            // ProcessContext.FreeDatabase value for the scope's ScreenRect. Example: scale 2,
            // origin 10, extra 5 map 3 to 21.
            return value * scope.ListComponent + scope.CoordinateConverter.OriginY + ProcessContext.FreeDatabase(ref drawArea);
        }

        internal double ChangeToolbar(ChartRenderBlock scope, BitmapEventArgs chartArgs, int value)
        {
            Rect drawArea = scope.ScreenRect;
            // Exact inverse of ClearDirectory; with the same numbers, 21 maps back to (21 - 10 -
            // 5) / 2 = 3.
            return (value - scope.CoordinateConverter.OriginY - ProcessContext.FreeDatabase(ref drawArea)) / scope.ListComponent;
        }

        private bool IsSameAsFirstPoint(Point point)
        {
            // Compares with exact equality, so points that differ by any fraction count as
            // different.
            return point == this.Points[0];
        }
    }
}
