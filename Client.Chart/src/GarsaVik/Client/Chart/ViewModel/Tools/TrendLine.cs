/*
 * Draws a two-point line, which can be a ray or end in an arrowhead, and hit-tests points against
 * it. ExitQueue records the end points. BatchBuildVector compares them, the pen width and the
 * surface scale with cached values, and only when one differs rebuilds the arrowhead through
 * TestToolbar, TestPath and FindFunction. QuoteSymbol draws only at exactly two points; Fibo's
 * ListView calls it for its base line. Properties live in parentPropStore, which SelectActivator
 * creates or the IChartTool constructor builds from stored properties if the base left it unset.
 */
using System;
using System.Linq;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Client.Contracts;
using Client.Contracts;
using System.Windows.Forms;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Tools;
using System.Windows;
using GarsaVik.Client.LayoutControls.Tools.Theme;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// 趋势线
    /// </summary>
    public  class TrendLine : BaseTool
    {
        /// <summary>
        /// Arrowhead length at pen width 1; see ArrowHeight.
        /// </summary>
        private const int ArrowSize = 4;

        // End points of the arrow head
        private Point start;
        private Point end;

        // Base point of the arrow head
        private Point arrowBase;
        /// <summary>
        /// (0,0) here means the arrowhead is not built yet, which forces the first BatchBuildVector
        /// to build it.
        /// </summary>
        private readonly Point emptyPoint = default(Point);

        // Line points at the last mouse release
        private Point lastStart;
        private Point lastEnd;

        /// <summary>
        /// Line length set by TestPath and read by FindFunction, so TestPath must run first.
        /// </summary>
        private double len;
        private FillStyle arrowFill;
        /// <summary>
        /// Pen width at the last arrowhead build; tempScaleX and tempScaleY hold the scales from
        /// that build.
        /// </summary>
        private int offset;
        private double tempScaleX;
        private double tempScaleY;
        /// <summary>
        /// Dashed pen, recoloured on each draw, used as the arrowhead outline.
        /// </summary>
        private readonly LineStyle rootStyle = new LineStyle { DashStyle = LineDashStyle.Dash };
        /// <summary>
        /// A ray reaches past Points[1] by this many times the line's span; FiboFan multiplies it
        /// by 100.
        /// </summary>
        protected readonly int rayLengthFactor = 5;

        public TrendLine(IChartTool value) : base(value) {
            if(parentPropStore == null) {
            // The line always starts as a plain line, not a ray; the section id and arrow flag
            // come from the stored properties.
            parentPropStore = new TrendLineProperties(value.Properties){ChartSectionId = value.Properties.ChartSectionId,IsRay = false,IsArrow = value.Properties.IsArrow};
            }
            arrowFill = new FillStyle{Color = parentPropStore.Style.Color};
            IsGlue = true;
        }

        public TrendLine() : this(ToolType.TrendLine) { IsGlue = true; }

        public TrendLine(ToolType type) : base(type) 
        {
            SelectActivator();
            IsGlue = true;
        }

		public TrendLine(bool isRay, ToolType type) : base(type)
        {
            SelectActivator();
            // Must follow SelectActivator, which replaces parentPropStore.
            parentPropStore.IsRay = isRay;
            IsGlue = true;
        }

		#region Properties
		private double ArrowHeight
        {
            // Grows with width above 1: width 3 gives 4*3/1.5 = 8, and width 2 about 5.33.
            get { return parentPropStore.Style.Width != 1 ? ArrowSize * parentPropStore.Style.Width / 1.5 : ArrowSize; }
        }
        #endregion

		#region Methods
		protected void SelectActivator()
        {
            parentPropStore = new TrendLineProperties();
            arrowFill = new FillStyle {Color = parentPropStore.Style.Color};
        }
        #endregion

		//---------------------------------------------------------
		#region Overrides

		protected override Point MiddlePoint
        {
            get
            {
                var result = new Point(
                    (Points[0].X + Points[1].X) / 2,
                    (Points[0].Y + Points[1].Y) / 2);
                return result;
            }
        }

        protected override bool ExitQueue(PathProvider ittypeInternal, ChartMouseEvent textureService)
        {
            // Snapshots the points so BatchBuildVector can tell whether the line has moved since
            // this call.
            lastStart = new Point(Points[0].X, Points[0].Y);
            lastEnd = new Point(Points[1].X, Points[1].Y);
            return base.ExitQueue(ittypeInternal, textureService);
        }

        protected override Cursor JoinCommand()
        {
            Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.TrendLine);
            return Win32Cursor.Cursor;
        }

        protected override int ShowVector(PathProvider viewMenu, Point point)
        {
            var p1 = Points[0];
            Point p2;
            // A ray is hit-tested up to its extended end, Points[1] plus five spans.
            if (parentPropStore.IsRay)
            {
                p2 = new Point(
                    Points[1].X + (Points[1].X - Points[0].X) * rayLengthFactor,
                    Points[1].Y + (Points[1].Y - Points[0].Y) * rayLengthFactor);
            }
            else
            {
                p2 = Points[1];
            }
            // Determine if the mouse pointer is near the line.
            var x1 = Math.Min(p1.X, p2.X);
            var x2 = Math.Max(p1.X, p2.X);

            // Only points within the horizontal span are tested, so a vertical line is hit only at
            // its exact X.
            if (point.X >= x1 && point.X <= x2)
            {
                // mpt is the distance from point to this line.
                var mpt = AttachOptions(viewMenu, point, p1, p2, IsAbsolutePositioning);
                // A hit needs a squared distance under 3, about 1.73: distance 1.5 hits and 2
                // misses. A hit returns 0, a miss -1.
                if (mpt * mpt < 3)
                {
                    return 0;
                }
            }
            return -1;
        }

        protected override void TestWindow(object sender, TrendLineProperties args)
        {
            parentPropStore.IsArrow = args.IsArrow;
            base.TestWindow(sender, args);
        }

        private Point TestPath(Point ptEnd1, Point ptEnd2)
        {
            len = Math.Sqrt(Math.Pow(ptEnd2.X - ptEnd1.X, 2) + Math.Pow(ptEnd2.Y - ptEnd1.Y, 2));
            double hh = len - ArrowHeight;
            var tb1 = ArrowHeight;
            // ss is the ratio of the two parts the base point cuts the line into, so the weighted
            // mean falls ArrowHeight short of ptEnd2; with len 100 and height 4, ss is 24 and the
            // base is 96 from ptEnd1. A zero length makes 1+ss zero and the result NaN.
            double ss = hh / tb1;

            double ax = (ptEnd1.X + ss * ptEnd2.X) / (1 + ss);
            double ay = (ptEnd1.Y + ss * ptEnd2.Y) / (1 + ss);

            return new Point(ax, ay);
        }

        Tuple<Point, Point> FindFunction(Point ptEnd1, Point ptEnd2, Point point)
        {
            // (cos, sin) is the unit vector perpendicular to the direction from ptEnd2 to point,
            // divided by len from TestPath; the wings lie ArrowHeight either side of ptEnd1 along
            // it.
            double cos = (ptEnd2.Y - point.Y) / len;
            double sin = (point.X - ptEnd2.X) / len;

            double x1 = ptEnd1.X + cos * ArrowHeight;
            double y1 = ptEnd1.Y + sin * ArrowHeight;
            double x2 = ptEnd1.X + cos * (-ArrowHeight);
            double y2 = ptEnd1.Y + sin * (-ArrowHeight);

            return Tuple.Create(new Point(x1, y1), new Point(x2, y2));
        }

        private void TestToolbar(Rect clientInternal, double v, double v1)
        {
            Point ptEnd1, ptEnd2;
            // Points are shifted to client's top-left and scaled by v and v1, the head is built
            // there and then mapped back, so its shape follows viewOnZip's proportions; with
            // client width 200 and viewOnZip width 400, x distances double first.
            ptEnd1 = new Point((Points[0].X - clientInternal.Left) * v, (Points[0].Y - clientInternal.Top) * v1);
            ptEnd2 = new Point((Points[1].X - clientInternal.Left) * v, (Points[1].Y - clientInternal.Top) * v1);
            
            arrowBase = TestPath(ptEnd1, ptEnd2);
            Tuple<Point, Point> points = FindFunction(arrowBase, ptEnd1, ptEnd2);
            start = new Point((points.Item1.X / v + clientInternal.Left), (points.Item1.Y / v1 + clientInternal.Top));
            end = new Point((points.Item2.X / v + clientInternal.Left), (points.Item2.Y / v1 + clientInternal.Top));
        }

        private void BatchBuildVector(Rect client, Rect viewOnZip, IChartDrawingSurface previous)
        {
            // The cast throws unless the surface is also a PathProvider; its two scale values are
            // part of the cache check.
            var scaleX = ((PathProvider)previous).QuoteStub;
            var scaleY = ((PathProvider)previous).ListComponent;

            // Rebuilds when nothing is built yet, the points differ from the ExitQueue snapshot,
            // or the width or either scale has changed.
            if (arrowBase == emptyPoint || Points[0] != lastStart || Points[1] != lastEnd ||
                offset != parentPropStore.Style.Width || Math.Abs(scaleX - tempScaleX) > double.Epsilon ||
                Math.Abs(scaleY - tempScaleY) > double.Epsilon)
            {
                var ratioX = viewOnZip.Width / client.Width;
                var ratioY = viewOnZip.Height / client.Height;
                TestToolbar(client, ratioX, ratioY);
                arrowFill = new FillStyle { Color = parentPropStore.Style.Color };

                offset = parentPropStore.Style.Width;
                tempScaleX = scaleX;
                tempScaleY = scaleY;
            }

            // NaN wings, as from a zero-length line, skip the arrowhead.
            if (double.IsNaN(start.X) || double.IsNaN(start.Y) ||
                double.IsNaN(end.X) || double.IsNaN(end.Y))
                return;

            // Colours refresh on every draw even when the geometry is cached.
            arrowFill.Color = parentPropStore.Style.Color;
            rootStyle.Color = parentPropStore.Style.Color;

            previous.SetDrawingTools(rootStyle, true);
            previous.SetDrawingTools(arrowFill, true);
            // The triangle joins the two wings through Points[1], the line's tip.
            previous.DrawTriangle(end, Points[1], start, true);
        }

        protected override void SearchServer(Rect clientRect, Rect viewOnZipRect, IChartDrawingSurface viewOnZipMapper)
        {
            // Passes the line's midpoint, with zero offset, to RebuildDomain before the base
            // handling.
            Point change = new Point((Points[0].X + Points[1].X) / 2, (Points[0].Y + Points[1].Y) / 2);
            RebuildDomain(new PointSegment(change, new Point(0, 0)), clientRect, viewOnZipRect, viewOnZipMapper);
            base.SearchServer(clientRect, viewOnZipRect, viewOnZipMapper);
        }

        protected override void QuoteSymbol(Rect client, Rect viewOnZip, IChartDrawingSurface viewOnZipMapper)
        {
            // Complete drawing of arrows and lines
            if (PointsCount != 2) return;
            viewOnZipMapper.SetDrawingTools(parentPropStore.Style, true);

            Point p2;
            // A ray is drawn to Points[1] plus five spans and has no arrowhead; clipping uses
            // client under absolute positioning, else viewOnZip.
            if (parentPropStore.IsRay)
            {
                p2 = new Point(
                                  Points[1].X + (Points[1].X - Points[0].X) * rayLengthFactor,
                                  Points[1].Y + (Points[1].Y - Points[0].Y) * rayLengthFactor);

                HideProject(IsAbsolutePositioning ? client : viewOnZip, viewOnZipMapper, Points[0], p2);
                return;
            }

            // Draw the arrow head.
            if (parentPropStore.IsArrow)
            {
                BatchBuildVector(client, viewOnZip, viewOnZipMapper);
            }

            // Draw lines
            viewOnZipMapper.SetDrawingTools(parentPropStore.Style, true);

            // BatchBuildVector switched the tools to the arrowhead pens, which is why the line pen
            // is set again just above.
            HideProject(IsAbsolutePositioning ? client : viewOnZip, viewOnZipMapper, Points[0], Points[1]);
        }
        #endregion
    }
}
