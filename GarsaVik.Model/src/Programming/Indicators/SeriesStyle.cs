/*
 * Drawing styles for indicator series. The last four names are aliases that share the values of
 * Dots, Chars, Bars and Cloud, so each compares equal to its target.
 */
using GarsaVik.Model;
using GarsaVik.Model.Metadata;
using System.Runtime.Serialization;

namespace GarsaVik.Model.Programming.Indicators
{
    [DataContract]
    public enum SeriesStyle
    {
        [EnumMember] Line,
        [EnumMember] Histogram,
        [EnumMember] Cloud,
        [EnumMember] Chars,
        [EnumMember] ContinuousLine,
        [EnumMember] Dots,
        [EnumMember] BarOpen,
        [EnumMember] BarClose,
        [EnumMember] BarHigh,
        [EnumMember] BarLow,
        [EnumMember] Bars,
        [EnumMember] Symbol,
        /// <summary>
        /// BidAsk through HighAboveLow have no EnumMember, so the data contract serializer cannot
        /// write these values.
        /// </summary>
        BidAsk,
        PartNumberedZonesType,
        ChartLine, Fill, UpperBand, LowerBand, LowAboveHigh, HighAboveLow,
        Dot = Dots,
        Spots = Chars,
        Candle = Bars,
        PartNumberedCloudsType = Cloud,
    }
}
