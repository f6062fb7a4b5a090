using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;
using Color = System.Windows.Media.Color;

namespace Model.Client
{
    /// <summary>
    /// A tool drawn on a chart, built from its saved state: its type, points, text and look.
    /// </summary>
    public sealed class MenuItemLoaderFunctionType : IChartTool
    {
        private readonly PointCollection points = new PointCollection();

        public MenuItemLoaderFunctionType(Guid id, ChartToolState state)
        {
            Id = id;
            ((IStateful<ChartToolState>)this).SetState(state);
        }

        public MenuItemLoaderFunctionType(ToolType type)
        {
            Id = Guid.NewGuid();
            Type = type;
        }

        public MenuItemLoaderFunctionType(Guid id, IChartTool tool)
            : this(id, ((IStateful<ChartToolState>)tool).GetState())
        {
        }

        public Guid Id { get; private set; }

        public int Order { get; set; }

        public ToolType Type { get; private set; }

        public string Text { get; set; }

        public IChartToolProperties Properties { get; set; }

        public IChartPointCollection Points
        {
            get { return points; }
        }

        public System.Windows.Point[] ClientPoints { get; private set; }

        public IChart Owner { get; set; }

        public IInstrumentPositioning InstrumentPositioning { get; private set; }

        public event EventHandler Changed;

        public void ReportChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public ChartToolState GetState()
        {
            return new ChartToolState
            {
                Type = Type,
                Points = points.ToArray(),
                ClientPoints = ClientPoints,
                Text = Text,
                Properties = Properties == null ? null : ToolProperties.GetState(Properties)
            };
        }

        public void SetState(ChartToolState state)
        {
            Type = state.Type;
            points.Set(state.Points ?? new ChartPoint[0]);
            ClientPoints = state.ClientPoints;
            Text = state.Text;
            Properties = state.Properties == null ? null : new ToolProperties(state.Properties);
        }

        private sealed class PointCollection : IChartPointCollection
        {
            private readonly List<ChartPoint> items = new List<ChartPoint>();

            public ChartPoint this[int index]
            {
                get { return items[index]; }
                set { items[index] = value; }
            }

            public int Count
            {
                get { return items.Count; }
            }

            public void Set(IEnumerable<ChartPoint> points)
            {
                items.Clear();
                items.AddRange(points);
            }

            public IEnumerator<ChartPoint> GetEnumerator()
            {
                return items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// The look of the tool. The saved state keeps colours as hex text of their ARGB value.
        /// </summary>
        private sealed class ToolProperties : IChartToolProperties
        {
            public ToolProperties(ChartToolPropertiesState state)
            {
                ChartSectionId = state.ChartSectionId;
                Label = state.Label;
                IsLocked = state.IsLocked;
                Color = ToColor(state.Color);
                DashStyle = state.DashStyle;
                Width = state.Width;
                ExtColor = ToColor(state.ExtColor);
                ExtDashStyle = state.ExtDashStyle;
                ExtWidth = state.ExtWidth;
                Font = state.Font;
                FontSize = state.FontSize;
                Style = state.Style;
            }

            public Guid? ChartSectionId { get; set; }
            public string Label { get; set; }
            public bool IsLocked { get; set; }
            public Color Color { get; set; }
            public LineDashStyle DashStyle { get; set; }
            public int Width { get; set; }
            public Color ExtColor { get; set; }
            public LineDashStyle ExtDashStyle { get; set; }
            public int ExtWidth { get; set; }
            public string Font { get; set; }
            public int FontSize { get; set; }
            public TextStyle Style { get; set; }
            public bool IsArrow { get; set; }
            public bool IsIndicator { get; private set; }
            public bool AppliedAdditionalLevels { get; set; }

            public static ChartToolPropertiesState GetState(IChartToolProperties properties)
            {
                return new ChartToolPropertiesState
                {
                    ChartSectionId = properties.ChartSectionId,
                    Label = properties.Label,
                    IsLocked = properties.IsLocked,
                    Color = EditorFunctionType.FreeComponent(properties.Color).ToString("x"),
                    DashStyle = properties.DashStyle,
                    Width = properties.Width,
                    ExtColor = EditorFunctionType.FreeComponent(properties.ExtColor).ToString("x"),
                    ExtDashStyle = properties.ExtDashStyle,
                    ExtWidth = properties.ExtWidth,
                    Font = properties.Font,
                    FontSize = properties.FontSize,
                    Style = properties.Style
                };
            }

            private static Color ToColor(string argb)
            {
                if (string.IsNullOrEmpty(argb))
                {
                    return default(Color);
                }
                var value = uint.Parse(argb, NumberStyles.HexNumber);
                return Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            }
        }
    }
}
