/*
 * Contract for a chart surface that draws lines, rectangles, ellipses, polylines, triangles, text
 * and images. Coordinates come either as WPF Points and Rects or as PointSegment values. The
 * surface exposes a default line style and foreground and background fill styles, and
 * SetDrawingTools installs a style. MeasureTextSize takes the same Font as the Font-based
 * DrawTextAt overloads, so text can be sized before it is placed.
 */
using System;
using System.Drawing;
using System.Windows;
using GarsaVik.Client.Contracts.Chart.Styles;

namespace Client.Contracts {
    /// <summary>
    /// Chart drawing surface. Most shapes have two overloads, one taking WPF Points and one taking
    /// PointSegment values, and both must stay in step.
    /// </summary>
    public interface IChartDrawingSurface {
        /// <summary>
        /// A Guid of the same type as the SectionId on PathProvider, which chart renderers receive
        /// with every input event.
        /// </summary>
        Guid SectionId {
            get;
        }
        /// <summary>
        /// Default line and fill styles for drawing, which SetDrawingTools can replace with a new style.
        /// </summary>
        LineStyle DefaultLineStyle {
            get;
        }
        FillStyle FgFillStyle {
            get;
        }
        FillStyle BgFillStyle {
            get;
        }
        /// <summary>
        /// The vertical and horizontal line calls take three plain doubles instead of points and
        /// have no trailing flag.
        /// </summary>
        void DrawVerticalLine(double x, double y, double z);
        void DrawHorizontalLine(double x, double y, double z);
        /// <summary>
        /// Most draw calls end with an optional bool that defaults to true, so callers that leave
        /// it out pass true.
        /// </summary>
        void DrawRect(Rect rectangle, bool suspendTradingUpdate = true);
        void DrawRect(PointSegment point1, PointSegment point2, bool suspendTradingUpdate = true);
        void DrawLineSegment(System.Windows.Point point1, System.Windows.Point point2, bool suspendTradingUpdate = true);
        void DrawLineSegment(PointSegment point1, PointSegment point2, bool suspendTradingUpdate = true);
        void DrawPolyline(System.Windows.Point[] points, bool suspendTradingUpdate = true);
        void DrawEllipseShape(Rect rectangle, bool suspendTradingUpdate = true);
        void DrawEllipseShape(PointSegment point1, PointSegment point2, bool suspendTradingUpdate = true);
        void DrawTextAt(System.Windows.Point point, string text, bool suspendTradingUpdate = true);
        void DrawTextAt(PointSegment point1, string text, bool suspendTradingUpdate = true);
        /// <summary>
        /// This overload also takes a Font, and its flag is called lockEditing, still with a
        /// default of true. The RectangleF overload below has no flag at all.
        /// </summary>
        void DrawTextAt(PointSegment point1, string text, Font font, bool lockEditing = true);
        void DrawTextAt(RectangleF point1, string text, Font font);
        /// <summary>
        /// Both triangle overloads call their optional flag lockEditing, and it defaults to true.
        /// </summary>
        void DrawTriangle(System.Windows.Point point1, System.Windows.Point point2, System.Windows.Point point3, bool lockEditing = true);
        void DrawTriangle(PointSegment point1, PointSegment point2, PointSegment point3, bool lockEditing = true);
        /// <summary>
        /// The image arrives as a plain object, so each implementation decides which image types it
        /// accepts.
        /// </summary>
        void DrawImageAt(System.Windows.Point point, object value, bool suspendTradingUpdate = true);
        void DrawImageAt(PointSegment point, object value, bool suspendTradingUpdate = true);
        void SetDrawingTools(BaseStyle newStyle, bool suspendTradingUpdate = true);
        void InitDrawingTools();
        void InitTextStyle();
        /// <summary>
        /// Returns a System.Drawing SizeF, measured with the same Font type that the Font-based
        /// text calls use.
        /// </summary>
        SizeF MeasureTextSize(string abbreviation, Font font);
        /// <summary>
        /// Maps one WPF Media colour to another, while the Font and Pen used elsewhere in this
        /// interface come from System.Drawing.
        /// </summary>
        System.Windows.Media.Color QuoteComponent(System.Windows.Media.Color normalForeground);
        /// <summary>
        /// Combines a System.Drawing Pen with a WPF Rect, which sets the bounds of the ellipse.
        /// </summary>
        void DrawEllipseWithPen(Pen priceLinePen, Rect visibleBarsRange, bool suspendTradingUpdate = true);
    }
}
