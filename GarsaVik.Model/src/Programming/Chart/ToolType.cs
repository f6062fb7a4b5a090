/*
 * Identifies every chart drawing tool and ties each member, through ToolDescription, to a model
 * type of the same name in GarsaVik.Model.Programming.Chart, a string key and an integer. The
 * values 0 through 22 each appear exactly once, but declaration order does not follow them, so no
 * code should assume members are listed by value. DataContract and EnumMember mark the enum for
 * data contract serialization, which writes members by name.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Model.Programming.Chart
{
    [DataContract]
    public enum ToolType
    {
        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.VerticalLine), "VLine", 1)]
        [EnumMember]
        VerticalLine = 22,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.TrendLine), "TrendLine", 2)]
        [EnumMember]
        TrendLine = 19,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.TrendLineRay), "TrendLineRay", 2)]
        [EnumMember]
        TrendLineRay = 20,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.HorizontalLine), "HLine", 1)]
        [EnumMember]
        HorizontalLine = 13,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.ArrowDown), "ArrowDownSymbol", 1)]
        [EnumMember]
        ArrowDown = 1,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.ArrowUp), "ArrowUpSymbol", 1)]
        [EnumMember]
        ArrowUp = 2,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.Bear), "BearSymbol", 1)]
        [EnumMember]
        Bear = 3,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.Bull), "BullSymbol", 1)]
        [EnumMember]
        Bull = 4,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.Check), "CheckSymbol", 1)]
        [EnumMember]
        Check = 5,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.Ellipse), "Ellipse", 4)]
        [EnumMember]
        Ellipse = 6,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.Fibo), "Fibo", 2)]
        [EnumMember]
        Fibo = 7,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.FiboExtension), "FiboExt", 3)]
        [EnumMember]
        FiboExtension = 8,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.FiboFan), "FiboFan", 2)]
        [EnumMember]
        FiboFan = 9,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.FiboTimezone), "FiboTimezone", 2)]
        [EnumMember]
        FiboTimezone = 10,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.HandDown), "HandDownSymbol", 1)]
        [EnumMember]
        HandDown = 11,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.HandUp), "HandUpSymbol", 1)]
        [EnumMember]
        HandUp = 12,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.LabelLeft), "LabelLeftSymbol", 1)]
        [EnumMember]
        LabelLeft = 14,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.LabelRight), "LabelRightSymbol", 1)]
        [EnumMember]
        LabelRight = 15,

        /// <summary>
        /// PolyLine is the only tool whose ToolDescription integer is 0; the largest is
        /// AndrewsPitchfork's 6.
        /// </summary>
        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.PolyLine), "PolyLine", 0)]
        [EnumMember]
        PolyLine = 16,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.Rectangle), "Rectangle", 4)]
        [EnumMember]
        Rectangle = 17,

        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.Text), "Text", 1)]
        [EnumMember]
        Text = 18,
        
        /// <summary>
        /// AndrewsPitchfork holds value 0, so default(ToolType) and an unassigned field of this
        /// type give AndrewsPitchfork, not VerticalLine, which is declared first.
        /// </summary>
        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.AndrewsPitchfork), "AndrewsPitchfork", 6)]
        [EnumMember]
        AndrewsPitchfork = 0,

        /// <summary>
        /// Triangle, at 21, fills the gap between TrendLineRay (20) and VerticalLine (22).
        /// </summary>
        [ToolDescription(typeof(GarsaVik.Model.Programming.Chart.Triangle), "Triangle", 3)]
        [EnumMember]
        Triangle = 21
    }
}
