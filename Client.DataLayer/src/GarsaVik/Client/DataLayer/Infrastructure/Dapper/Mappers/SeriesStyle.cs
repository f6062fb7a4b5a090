/*
 * Names eleven ways to draw a data series, numbered implicitly from Line as 0 to BarLow as 10; as
 * a data contract, each member serializes by its name.
 */
namespace GarsaVik.Client.DataLayer.Infrastructure.Dapper.Mappers
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum SeriesStyle
    {
        [EnumMember] Line,
        [EnumMember] Histogram,
        [EnumMember] Cloud,
        [EnumMember] FractalsTop,
        [EnumMember] FractalsBottom,
        [EnumMember] ContinuousLine,
        [EnumMember] Dots,
        [EnumMember] BarOpen,
        [EnumMember] BarClose,
        [EnumMember] BarHigh,
        [EnumMember] BarLow
    }
}
