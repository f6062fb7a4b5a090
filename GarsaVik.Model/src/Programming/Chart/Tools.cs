/*
 * Wraps chart drawing objects in typed objects that scripts can use. Each tool class derives from
 * Tool and keeps only a reference to an IChartTool model. Every property reads from or writes to
 * that model's Points collection, Properties bag or Text, and every setter calls ReportChanged
 * after the write. Point-based properties read fixed slots in Points, so the model must already
 * hold that many points. ChartPoint is an immutable time/price pair with its own XML form, and
 * ToolDescriptionAttribute carries per-field metadata: a type name, a point count and a model
 * type.
 */
namespace GarsaVik.Model.Programming.Chart
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using GarsaVik.Model.Client.Chart;
    using GarsaVik.Model.Client.MarketData;
    using GarsaVik.Model.Programming.Indicators;
    using Color = System.Windows.Media.Color;

    /// <summary>
    /// Base wrapper shared by all tools. Subclasses add properties on top of the same Model
    /// reference, and no tool state is stored outside the model except the captured type.
    /// </summary>
    public abstract class Tool : Marshallable
    {
        /// <summary>
        /// Shared model reference. Writes through any wrapper property change this object directly,
        /// so two wrappers over one model see each other's edits.
        /// </summary>
        private readonly IChartTool _chartTool;
        /// <summary>
        /// Read once in the constructor. If the model's Type changes later, Type still returns the
        /// original value, while Id, Order, SectionId, Label and IsLocked are read live on each
        /// access.
        /// </summary>
        private readonly ToolType _type;

        /// <summary>
        /// Dereferences chartTool immediately to capture its type, so a null argument fails here
        /// instead of on first property access.
        /// </summary>
        protected Tool(IChartTool chartTool)
        {
            _chartTool = chartTool;
            _type = chartTool.Type;
        }

        public Guid Id => Model.Id;

        public int Order => Model.Order;

        public ToolType Type => _type;

        /// <summary>
        /// A null section id is reported as Guid.Empty, so callers cannot tell an unassigned
        /// section from one whose id is Guid.Empty.
        /// </summary>
        public Guid SectionId => Model.Properties.ChartSectionId ?? Guid.Empty;

        public string Label
        {
            // A null label reads back as an empty string, but the setter stores whatever it is
            // given, null included.
            get { return Model.Properties.Label ?? string.Empty; }
            // The value is written before ReportChanged, so anything reacting to the change
            // notification already sees the new label. Every setter in this file follows this
            // write-then-report order.
            set { Model.Properties.Label = value; Model.ReportChanged(); }
        }

        public bool IsLocked
        {
            get { return Model.Properties.IsLocked; }
            set { Model.Properties.IsLocked = value; Model.ReportChanged(); }
        }

        [Metadata.Intellisense(false)]
        public IChartTool Model => _chartTool;
    }

    /// <summary>
    /// Three independent anchors in point slots 0, 1 and 2, styled with the model's primary colour,
    /// dash style and width.
    /// </summary>
    public sealed class AndrewsPitchfork : Tool
    {
        public AndrewsPitchfork(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[1]; }
            set { Model.Points[1] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point3
        {
            get { return Model.Points[2]; }
            set { Model.Points[2] = value; Model.ReportChanged(); }
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle Style
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            // Widths are clamped to at least 1. For example, 0 or -5 is stored as 1, and 3 is
            // stored as 3. Every width setter in this file applies the same clamp.
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Single-anchor marker using point slot 0 plus the primary colour and width. ArrowUp, Bear,
    /// Bull, Check, HandDown, HandUp, LabelLeft and LabelRight have exactly the same members and
    /// differ only in the model type they wrap.
    /// </summary>
    public sealed class ArrowDown : Tool
    {
        public ArrowDown(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public ChartPoint Point
        {
            // Reading slot 0 requires the model to hold at least one point. ChartPoint is a
            // struct, so the caller receives a value, not a handle into the collection.
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Same single-point layout as ArrowDown.
    /// </summary>
    public sealed class ArrowUp : Tool
    {
        public ArrowUp(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public ChartPoint Point
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Same single-point layout as ArrowDown.
    /// </summary>
    public sealed class Bear : Tool
    {
        public Bear(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public ChartPoint Point
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Same single-point layout as ArrowDown.
    /// </summary>
    public sealed class Bull : Tool
    {
        public Bull(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public ChartPoint Point
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Time/price coordinate used by every tool. Its values can only be set through the constructor
    /// or XML deserialization, which writes the backing fields directly.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{Time} {Price}")]
    public struct ChartPoint : IXmlSerializable
    {
        private DateTime _time;
        private double _price;

        /// <summary>
        /// The call to this() zero-initialises the struct so that the property setters may run
        /// before all fields are definitely assigned.
        /// </summary>
        public ChartPoint(DateTime time, double price)
            : this()
        {
            Time = time;
            Price = price;
        }

        /// <summary>
        /// Default point with price 0 at Period.BaseTime. HorizontalLine uses the same base time
        /// for its fixed time coordinate.
        /// </summary>
        public static readonly ChartPoint Empty = new ChartPoint(Period.BaseTime, 0);

        public DateTime Time
        {
            get { return _time; }
            // Private setters keep points immutable to callers, so changing a tool's point means
            // assigning a whole new ChartPoint.
            private set { _time = value; }
        }

        public double Price
        {
            get { return _price; }
            private set { _price = value; }
        }

        /// <summary>
        /// Returning null is the usual IXmlSerializable convention when no schema is provided.
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the layout produced by WriteXml. The element order must match it: Price first,
        /// then Time.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            try
            {
                // Consumes the wrapper element opened by the serializer before reading the two
                // child elements.
                reader.ReadStartElement();

                reader.MoveToContent();
                // MoveToContent skips whitespace and comments so the reader lands on the Price
                // element before its text is parsed as a double.
                _price = reader.ReadElementContentAsDouble();

                reader.MoveToContent();
                // Time is parsed with XML date-time rules after Price. Swapping the order here
                // without changing WriteXml would make both reads fail.
                _time = reader.ReadElementContentAsDateTime();

                // Any exception from the reads is swallowed, and the fields keep what was assigned
                // before the failure. For example, a bad Time leaves the parsed price in place and
                // the time unchanged.
                reader.ReadEndElement();
            }
            catch (Exception)
            {
                // NOTE: Ignored
            }
        }

        /// <summary>
        /// Writes two child elements inside the wrapper element the serializer has already started.
        /// The wrapper's end tag is left to the serializer.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Price");
            writer.WriteValue(_price);
            writer.WriteEndElement();

            writer.WriteStartElement("Time");
            writer.WriteValue(_time);
            writer.WriteEndElement();
        }
    }

    public sealed class Check : Tool
    {
        public Check(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public ChartPoint Point
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Axis-aligned shape defined by two opposite corners in slots 0 and 3. Slots 1 and 2 hold the
    /// other two corners, derived from those, so the model needs at least four points.
    /// </summary>
    public sealed class Ellipse : Tool
    {
        public Ellipse(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            // Order matters: the new corner is stored first, the dependent corners are recomputed
            // from it, and only then is the change reported, so listeners never see stale corners.
            set { Model.Points[0] = value; SetDependentPoints(); Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[3]; }
            // Point2 maps to slot 3, not slot 1, because slots 1 and 2 are the derived corners.
            set { Model.Points[3] = value; SetDependentPoints(); Model.ReportChanged(); }
        }

        public Color Color
        {
            // The fill colour lives in ExtColor, while the border uses the primary Color,
            // DashStyle and Width. Rectangle and Triangle use the same mapping.
            get { return Model.Properties.ExtColor; }
            set { Model.Properties.ExtColor = value; Model.ReportChanged(); }
        }

        public Color BorderColor
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle BorderStyle
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int BorderWidth
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        /// <summary>
        /// Builds the remaining corners from slots 0 and 3. For example, with slot 0 at (t1, 100)
        /// and slot 3 at (t2, 90), slot 1 becomes (t1, 90) and slot 2 becomes (t2, 100).
        /// </summary>
        private void SetDependentPoints()
        {
            IChartPointCollection points = Model.Points;
            points[1] = new ChartPoint(points[0].Time, points[3].Price);
            points[2] = new ChartPoint(points[3].Time, points[0].Price);
        }
    }

    /// <summary>
    /// Two-point Fibonacci tool. Fibo* properties use the primary colour, dash style and width, and
    /// Line* properties use the Ext* slots. FiboExtension, FiboFan and FiboTimezone share this
    /// property mapping.
    /// </summary>
    public sealed class Fibo : Tool
    {
        public Fibo(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[1]; }
            set { Model.Points[1] = value; Model.ReportChanged(); }
        }

        public Color FiboColor
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle FiboStyle
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int FiboWidth
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public Color LineColor
        {
            get { return Model.Properties.ExtColor; }
            set { Model.Properties.ExtColor = value; Model.ReportChanged(); }
        }

        public LineDashStyle LineStyle
        {
            get { return Model.Properties.ExtDashStyle; }
            set { Model.Properties.ExtDashStyle = value; Model.ReportChanged(); }
        }

        public int LineWidth
        {
            get { return Model.Properties.ExtWidth; }
            // The secondary width gets the same minimum-of-1 clamp as the primary width.
            set { Model.Properties.ExtWidth = Math.Max(1, value); Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Same style mapping as Fibo, but with a third anchor in slot 2.
    /// </summary>
    public sealed class FiboExtension : Tool
    {
        public FiboExtension(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[1]; }
            set { Model.Points[1] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point3
        {
            get { return Model.Points[2]; }
            set { Model.Points[2] = value; Model.ReportChanged(); }
        }

        public Color FiboColor
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle FiboStyle
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int FiboWidth
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public Color LineColor
        {
            get { return Model.Properties.ExtColor; }
            set { Model.Properties.ExtColor = value; Model.ReportChanged(); }
        }

        public LineDashStyle LineStyle
        {
            get { return Model.Properties.ExtDashStyle; }
            set { Model.Properties.ExtDashStyle = value; Model.ReportChanged(); }
        }

        public int LineWidth
        {
            get { return Model.Properties.ExtWidth; }
            set { Model.Properties.ExtWidth = Math.Max(1, value); Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Same two-point layout and style mapping as Fibo.
    /// </summary>
    public sealed class FiboFan : Tool
    {
        public FiboFan(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[1]; }
            set { Model.Points[1] = value; Model.ReportChanged(); }
        }

        public Color FiboColor
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle FiboStyle
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int FiboWidth
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public Color LineColor
        {
            get { return Model.Properties.ExtColor; }
            set { Model.Properties.ExtColor = value; Model.ReportChanged(); }
        }

        public LineDashStyle LineStyle
        {
            get { return Model.Properties.ExtDashStyle; }
            set { Model.Properties.ExtDashStyle = value; Model.ReportChanged(); }
        }

        public int LineWidth
        {
            get { return Model.Properties.ExtWidth; }
            set { Model.Properties.ExtWidth = Math.Max(1, value); Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Same two-point layout and style mapping as Fibo.
    /// </summary>
    public sealed class FiboTimezone : Tool
    {
        public FiboTimezone(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[1]; }
            set { Model.Points[1] = value; Model.ReportChanged(); }
        }

        public Color FiboColor
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle FiboStyle
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int FiboWidth
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public Color LineColor
        {
            get { return Model.Properties.ExtColor; }
            set { Model.Properties.ExtColor = value; Model.ReportChanged(); }
        }

        public LineDashStyle LineStyle
        {
            get { return Model.Properties.ExtDashStyle; }
            set { Model.Properties.ExtDashStyle = value; Model.ReportChanged(); }
        }

        public int LineWidth
        {
            get { return Model.Properties.ExtWidth; }
            set { Model.Properties.ExtWidth = Math.Max(1, value); Model.ReportChanged(); }
        }
    }

    public sealed class HandDown : Tool
    {
        public HandDown(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public ChartPoint Point
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }
    }

    public sealed class HandUp : Tool
    {
        public HandUp(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public ChartPoint Point
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Only the price of slot 0 matters here, and the tool's text comes from Model.Text rather than
    /// Properties.Label.
    /// </summary>
    public sealed class HorizontalLine : Tool
    {
        public HorizontalLine(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public double Price
        {
            get { return Model.Points[0].Price; }
            // The time coordinate is always reset to Period.BaseTime, so any time previously held
            // in slot 0 is replaced when the price is set.
            set { Model.Points[0] = new ChartPoint(Period.BaseTime, value); Model.ReportChanged(); }
        }

        public string Text
        {
            // Null is passed through in both directions here, unlike Text.Caption, which maps null
            // to an empty string.
            get { return Model.Text; }
            set { Model.Text = value; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Same single-point layout as ArrowDown.
    /// </summary>
    public sealed class LabelLeft : Tool
    {
        public LabelLeft(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public ChartPoint Point
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Same single-point layout as ArrowDown.
    /// </summary>
    public sealed class LabelRight : Tool
    {
        public LabelRight(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        public ChartPoint Point
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// The only tool with a variable number of points. Points can only be appended, through
    /// AddPoint.
    /// </summary>
    public sealed class PolyLine : Tool
    {
        public PolyLine(IChartTool chartTool)
            : base(chartTool)
        {
        }

        /// <summary>
        /// Returns the model's own collection, typed as read-only, not a copy.
        /// </summary>
        public IReadOnlyList<ChartPoint> Points => Model.Points;

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle Style
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        /// <summary>
        /// Rebuilds the whole point list: it copies the existing points, appends one, replaces the
        /// collection through Set, then reports once. Each call therefore costs time proportional
        /// to the current point count.
        /// </summary>
        public void AddPoint(ChartPoint point)
        {
            var points = Model.Points.ToList();
            points.Add(point);
            Model.Points.Set(points);
            Model.ReportChanged();
        }
    }

    /// <summary>
    /// Uses the same corner scheme as Ellipse: slots 0 and 3 are user-set, and slots 1 and 2 are
    /// recomputed on every corner change.
    /// </summary>
    public sealed class Rectangle : Tool
    {
        public Rectangle(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; SetDependentPoints(); Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[3]; }
            // Point2 maps to slot 3, and setting it recomputes slots 1 and 2 before reporting.
            set { Model.Points[3] = value; SetDependentPoints(); Model.ReportChanged(); }
        }

        public Color Color
        {
            get { return Model.Properties.ExtColor; }
            set { Model.Properties.ExtColor = value; Model.ReportChanged(); }
        }

        public Color BorderColor
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle BorderStyle
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int BorderWidth
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }

        /// <summary>
        /// For example, with corners (t1, 50) and (t2, 60), slot 1 becomes (t1, 60) and slot 2
        /// becomes (t2, 50).
        /// </summary>
        private void SetDependentPoints()
        {
            IChartPointCollection points = Model.Points;
            points[1] = new ChartPoint(points[0].Time, points[3].Price);
            points[2] = new ChartPoint(points[3].Time, points[0].Price);
        }
    }

    /// <summary>
    /// Text label anchored at slot 0. The font, size and style come from Properties, and the
    /// caption comes from Model.Text.
    /// </summary>
    public sealed class Text : Tool
    {
        public Text(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public string FontFamily
        {
            get { return Model.Properties.Font; }
            set { Model.Properties.Font = value; Model.ReportChanged(); }
        }

        public int FontSize
        {
            get { return Model.Properties.FontSize; }
            // Unlike the widths, the font size is stored unclamped, so zero or negative values
            // reach the model as given.
            set { Model.Properties.FontSize = value; Model.ReportChanged(); }
        }

        public TextStyle Style
        {
            get { return Model.Properties.Style; }
            set { Model.Properties.Style = value; Model.ReportChanged(); }
        }

        public string Caption
        {
            get { return Model.Text ?? string.Empty; }
            // Null is stored as an empty string, and the getter also maps null to an empty string,
            // so Caption never returns null.
            set { Model.Text = value ?? string.Empty; Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Metadata placed on fields, at most once each. It carries a type name, a point count and the
    /// model type for a tool.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ToolDescriptionAttribute : Attribute, IToolDescription
    {
        /// <summary>
        /// Parameterless form for attribute syntax that sets the properties by name.
        /// </summary>
        public ToolDescriptionAttribute()
        {
        }

        /// <summary>
        /// Positional form. Note that the parameter order (modelType, typeName, points) differs
        /// from the order of the property declarations below.
        /// </summary>
        public ToolDescriptionAttribute(Type modelType, string typeName, int points)
        {
            TypeName = typeName;
            Points = points;
            ModelType = modelType;
        }

        public string TypeName { get; set; }

        /// <summary>
        /// Number of chart points for the tool, which should match the slots its wrapper reads. For
        /// example, three for the three-anchor tools and four for the corner-based shapes.
        /// </summary>
        public int Points { get; set; }

        public Type ModelType { get; set; }
    }

    /// <summary>
    /// Two independent anchors in slots 0 and 1, styled with the primary colour, dash style and
    /// width.
    /// </summary>
    public sealed class TrendLine : Tool
    {
        public TrendLine(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[1]; }
            set { Model.Points[1] = value; Model.ReportChanged(); }
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle Style
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Same two-point layout and styling as TrendLine.
    /// </summary>
    public sealed class TrendLineRay : Tool
    {
        public TrendLineRay(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[1]; }
            set { Model.Points[1] = value; Model.ReportChanged(); }
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle Style
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Three independent vertices in slots 0 to 2. Unlike Ellipse and Rectangle, no points are
    /// derived. The fill and border colours are mapped as in Ellipse.
    /// </summary>
    public sealed class Triangle : Tool
    {
        public Triangle(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public ChartPoint Point1
        {
            get { return Model.Points[0]; }
            set { Model.Points[0] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point2
        {
            get { return Model.Points[1]; }
            set { Model.Points[1] = value; Model.ReportChanged(); }
        }

        public ChartPoint Point3
        {
            get { return Model.Points[2]; }
            set { Model.Points[2] = value; Model.ReportChanged(); }
        }

        public Color Color
        {
            get { return Model.Properties.ExtColor; }
            set { Model.Properties.ExtColor = value; Model.ReportChanged(); }
        }

        public Color BorderColor
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle BorderStyle
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int BorderWidth
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }
    }

    /// <summary>
    /// Only the time of slot 0 is used, and the price is always written as 0.
    /// </summary>
    public sealed class VerticalLine : Tool
    {
        public VerticalLine(IChartTool chartTool)
            : base(chartTool)
        {
        }

        public DateTime Time
        {
            get { return Model.Points[0].Time; }
            // SpecifyKind only relabels the value as UTC without converting it. For example, a
            // local 10:00 is stored as 10:00 UTC, so callers must pass a time that is already in
            // UTC.
            set { Model.Points[0] = new ChartPoint(DateTime.SpecifyKind(value, DateTimeKind.Utc), 0); Model.ReportChanged(); }
        }

        public Color Color
        {
            get { return Model.Properties.Color; }
            set { Model.Properties.Color = value; Model.ReportChanged(); }
        }

        public LineDashStyle Style
        {
            get { return Model.Properties.DashStyle; }
            set { Model.Properties.DashStyle = value; Model.ReportChanged(); }
        }

        public int Width
        {
            get { return Model.Properties.Width; }
            set { Model.Properties.Width = Math.Max(1, value); Model.ReportChanged(); }
        }
    }
}
