/*
 * Reads and writes stored chart drawing tools, whose Data field holds the tool state as
 * DataContract XML. ToChartTool first tries the current ChartToolState layout. If that gives no
 * points, it falls back to the older ToolData layout, turns its X coordinates into dates, saves a
 * rewritten record through the repository and then builds the tool. ToChartToolDto goes the other
 * way through SerializeState. No parse failure escapes: each serializer helper catches every
 * exception and returns an empty string or an empty state, and that emptiness is what steers the
 * fallback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows;
using System.Xml;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Trade;
using Model.Client;

namespace Client.DataLayer
{
    internal static class ChartToolMapper
    {
        private const int Version = 2; // Версия провайдера данных

        /// <summary>
        /// Scales a point's X in the non-daily branch of ToDateTime, so X there counts hours.
        /// </summary>
        private const double SecondsPerHour = 60*60;
        /// <summary>
        /// Divisor in the Bar1Day branch of ToDateTime: a value of 522 maps to exactly one day
        /// after BaseTime.
        /// </summary>
        private const double WorkingDaysFactor = 261*2; // Кол-во рабочих дней в году.
        /// <summary>
        /// Extra type list handed to the DataContractSerializer in SerializeState.
        /// </summary>
        private static readonly Type[] KnownTypes = {typeof (ChartToolPropertiesState)};   // Детали изменения типа
        private static readonly DateTime BaseTime = Period.BaseTime;

        #region ChartTool - DTO

        /// <summary>
        /// Returns null when neither layout gives any points. When only the older layout does, the
        /// record is rewritten in the current layout and saved before the tool is built, so later
        /// loads of that record take the direct path.
        /// </summary>
        public static IChartTool ToChartTool(this ChartToolDTO toolDto, Guid chartId, IChartsRepository chartToolManager)
        {
            ChartToolState stateOld = DeserializeState(toolDto.Data);
            // A failed or empty read shows up here as null or empty Points; that is the only test
            // for falling back.
            if (stateOld.Points == null || stateOld.Points.Length == 0)
            {
                // 1 - Fix для обратной совместимости со старой версией Chart.ChartToolState.
                stateOld = DeserializeOldState(toolDto.Data);
                // Nothing readable in either layout: the caller gets null and nothing is saved.
                if (stateOld.Points == null || stateOld.Points.Length == 0)
                    return null;
                // A TypeName that matches a ToolType member in any letter case goes through
                // Enum.Parse; anything else is resolved by ToolTypeExtensions.GetFromStringType.
                // Either way, the ternary result replaces the out value from TryParse.
                ToolType type = Enum.TryParse(toolDto.TypeName, true, out type)
                    ? (ToolType) Enum.Parse(typeof (ToolType), toolDto.TypeName, true)
                    : ToolTypeExtensions.GetFromStringType(toolDto.TypeName);
                // The rewritten record keeps the original Id and Order; only Data and TypeName
                // change.
                var dto = new ChartToolDTO
                {
                    Data = SerializeState(stateOld),
                    Id = toolDto.Id,
                    Order = toolDto.Order,
                    TypeName = type.ToString(),
                };
                // The rewritten Data is in the current layout, so when SerializeState succeeds
                // this nested call takes the direct path and does not recurse again.
                var chartTool = dto.ToChartTool(chartId, chartToolManager);
                // The tool built from the upgraded record is handed to SaveChartTool. The method
                // then goes on to build and return a second tool from stateOld.
                chartToolManager.SaveChartTool(chartId, chartTool);
                // 1 - конец Fix
            }
            // The returned tool always takes its Id and Order from the incoming record.
            return new MenuItemLoaderFunctionType(toolDto.Id, stateOld) {Order = toolDto.Order};
        }

        /// <summary>
        /// Writes a tool to its stored record. The type is saved by enum name, which is the form
        /// ToChartTool parses back.
        /// </summary>
        public static ChartToolDTO ToChartToolDto(this IChartTool tool)
        {
            var state = tool.GetState();
            // If serialization throws, Data becomes an empty string; reading it back later fails
            // in both layouts, and ToChartTool returns null.
            string data = SerializeState(state);
            var dto = new ChartToolDTO
            {
                Id = tool.Id,
                TypeName = tool.Type.ToString(),
                Data = data,
                Order = tool.Order
            };
            return dto;
        }

        #endregion ChartTool - DTO

        #region ChartModel - Serialization

        /// <summary>
        /// Writes the state as UTF-8 XML text; because the catch takes everything, an empty string
        /// is the only failure signal.
        /// </summary>
        private static string SerializeState(ChartToolState state)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    var dcs = new DataContractSerializer(typeof(ChartToolState), KnownTypes);
                    dcs.WriteObject(stream, state);
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            catch (Exception)
            { // Если была сериализована не та версия класса - возвращаем пустую строку.
                return string.Empty;
            }
        }

        /// <summary>
        /// Any exception, including a record in another format, gives an empty state with null
        /// Points. ToChartTool takes that as the signal to try the old format.
        /// </summary>
        private static ChartToolState DeserializeState(string xml)
        {
            try
            {
                // Empty or non-XML text throws inside the reader and ends in the catch.
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                {
                    var dcs = new DataContractSerializer(typeof (ChartToolState));
                    var reader = XmlReader.Create(stream);
                    return dcs.ReadObject(reader) as ChartToolState;
                }
            }
            catch (Exception)
            {   // Если была сериализована не та версия класса - возвращаем пустое состояние. До 1.27 в частности
                return new ChartToolState();
            }
        }

        // FIX 1- Обратная совместимость со старой версией Chart.ChartToolState.

        private static ChartToolState DeserializeOldState(string xml)
        {
            try
            {
                ToolDataOld data = null;
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                {
                    var dcs = new DataContractSerializer(typeof(ToolDataOld));
                    data = dcs.ReadObject(stream) as ToolDataOld;
                    stream.Close();
                }
                // A null result becomes an empty state, which ToChartTool treats as having no
                // points.
                if (data == null)
                    return new ChartToolState();
                // ToState runs inside the try, so a conversion failure, such as Points missing
                // from the record, also ends in an empty state.
                return data.ToState();
            }
            catch (Exception)
            { // Если была сериализована не та версия класса - возвращаем пустое состояние.
                return new ChartToolState();
            }
        }

        #region Fix 2 - Раньше timestemp = 0 означало, что до Jan 1, 0001 (DateTime.MinValue). Измения formula vars.

        /// <summary>
        /// Turns a stored numeric X into a date. For Bar1Day the value is split into whole days
        /// plus a fraction of a day after BaseTime. For any other period it is read as hours, with
        /// two extra days added for every full 120 hours.
        /// </summary>
        private static DateTime ToDateTime(double value, PeriodType period)
        {
            if (period == PeriodType.Bar1Day)
            {
                var daysFromBaseTime = value/WorkingDaysFactor;
                var day = (int) Math.Floor(daysFromBaseTime);
                var date = BaseTime;
                date = date.AddDays(day);
                // A DateTime day is always 86400 seconds, so the fraction becomes seconds. For
                // example, 783 gives 1.5 days: day 1 and 43200 seconds, so BaseTime plus 1 day 12
                // hours. The int cast drops any part of a second.
                var seconds = (int) ((date.AddDays(1) - date).TotalSeconds*(daysFromBaseTime - day));
                return date.AddSeconds(seconds);
            }
            // weeks is floor(value / 120). For example, 130 gives 130 hours plus 2 days, so
            // BaseTime plus 7 days 10 hours; 60 gives 60 hours with nothing added.
            var weeks = (int) Math.Floor(SecondsPerHour*value/86400/5);
            return BaseTime + TimeSpan.FromSeconds(SecondsPerHour*value) + TimeSpan.FromDays(weeks*2);
        }

        #endregion

        /// <summary>
        /// From Project to Model
        /// </summary>
        private static ChartPoint ToChartPoint(Point point)
        {
            // Points from the older layout always take the non-daily branch, so X is read as
            // hours; Y is kept as it is.
            return new ChartPoint(ToDateTime(point.X, PeriodType.Minute1), point.Y);
        }

        private static ChartPoint[] ToChartPoints(IEnumerable<Point> points)
        {
            // Makes one chart point per input point, in the same order; a null sequence throws,
            // and DeserializeOldState catches that.
            return points.Select(ToChartPoint).ToArray();
        }

        /// <summary>
        /// The contract name and empty namespace let DataContractSerializer match the root element
        /// of older records to this private type.
        /// </summary>
        [DataContract(Namespace = "", Name = "ToolData")]
        private sealed class ToolDataOld
        {
            private string _toolTypeName;

            [DataMember]
            public string ToolTypeName
            {
                get { return _toolTypeName; }
                set { _toolTypeName = value; }
            }

            private Point[] _points;

            [DataMember]
            public Point[] Points
            {
                get { return _points; }
                set { _points = value; }
            }

            private string _text;

            [DataMember]
            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }

            private ChartToolPropertiesStateOld _properties;

            [DataMember]
            public ChartToolPropertiesStateOld Properties
            {
                get { return _properties; }
                set { _properties = value; }
            }

            public ChartToolState ToState()
            {
                var state = new ChartToolState();
                // Fix 2
                state.Points = ToChartPoints(Points);
                // ClientPoints keeps the raw coordinates next to the converted dates.
                state.ClientPoints = Points;
                // END of Fix 2
                state.Properties = Properties.ToModel();
                state.Text = Text;
                // The type comes from the string stored inside the XML, not from the record's
                // TypeName field.
                state.Type = ToolTypeExtensions.GetFromStringType(ToolTypeName);
                return state;
            }
        }

        /// <summary>
        /// FROM Project
        /// </summary>
        [DataContract(Namespace = "", Name = "ChartToolProperties")]
        public struct ChartToolPropertiesStateOld
        {
            private System.Windows.Media.Color _color;

            [DataMember]
            public System.Windows.Media.Color Color
            {
                get { return _color; }
                set { _color = value; }
            }

            private int _width;

            [DataMember]
            public int Width
            {
                get { return _width; }
                set { _width = value; }
            }

            private LineDashStyle _dashStyle;

            [DataMember]
            public LineDashStyle DashStyle
            {
                get { return _dashStyle; }
                set { _dashStyle = value; }
            }

            private System.Windows.Media.Color _extColor;

            [DataMember]
            public System.Windows.Media.Color ExtColor
            {
                get { return _extColor; }
                set { _extColor = value; }
            }

            private int _extWidth;

            [DataMember]
            public int ExtWidth
            {
                get { return _extWidth; }
                set { _extWidth = value; }
            }

            private LineDashStyle _extDashStyle;

            [DataMember]
            public LineDashStyle ExtDashStyle
            {
                get { return _extDashStyle; }
                set { _extDashStyle = value; }
            }

            private string _font;

            [DataMember]
            public string Font
            {
                get { return _font; }
                set { _font = value; }
            }

            private int _fontSize;

            [DataMember]
            public int FontSize
            {
                get { return _fontSize; }
                set { _fontSize = value; }
            }

            private TextStyle _style;

            [DataMember]
            public TextStyle Style
            {
                get { return _style; }
                set { _style = value; }
            }

            private Guid? _chartSectionId;

            [DataMember]
            public Guid? ChartSectionId
            {
                get { return _chartSectionId; }
                set { _chartSectionId = value; }
            }

            private string _label;

            [DataMember]
            public string Label
            {
                get { return _label; }
                set { _label = value; }
            }

            private bool _isLocked;

            [DataMember]
            public bool IsLocked
            {
                get { return _isLocked; }
                set { _isLocked = value; }
            }

            /// <summary>
            /// From Project ChartToolPropertiesState to Model ChartToolPropertiesState
            /// </summary>
            public ChartToolPropertiesState ToModel()
            {
                // Both colours pass through EditorFunctionType.FreeComponent to a uint and are
                // written as text using the format string from
                // PackageEditorTreeNodeEditor.FreeDatabase(1910); every other field is copied
                // unchanged. Because Properties is a struct, ToState can always call this.
                var model = new ChartToolPropertiesState
                {
                    ChartSectionId = ChartSectionId,
                    Color = ((uint) EditorFunctionType.FreeComponent(Color)).ToString(PackageEditorTreeNodeEditor.FreeDatabase(1910)),
                    DashStyle = DashStyle,
                    ExtColor = ((uint) EditorFunctionType.FreeComponent(ExtColor)).ToString(PackageEditorTreeNodeEditor.FreeDatabase(1910)),
                    ExtDashStyle = ExtDashStyle,
                    ExtWidth = ExtWidth,
                    Font = Font,
                    FontSize = FontSize,
                    Label = Label,
                    Style = Style,
                    Width = Width,
                    IsLocked = IsLocked,
                };
                return model;
            }
        }

        // END of FIX - 1
        #endregion

    }
}
