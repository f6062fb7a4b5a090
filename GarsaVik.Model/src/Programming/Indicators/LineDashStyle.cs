/*
 * Lists the dash patterns a line series can be drawn with, each as a data-contract member with a
 * fixed integer value.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Model.Programming.Indicators
{
    /// <summary>
    /// The explicit values keep serialized styles stable if members are reordered.
    /// </summary>
    [DataContract]
    public enum LineDashStyle
    {
        [EnumMember] Solid = 0,
        [EnumMember] Dash = 1,
        [EnumMember] Dot = 2,
        [EnumMember] DashDot = 3,
        [EnumMember] DashDotDot = 4,
        [EnumMember] SuperDashDotDot = 5,
        [EnumMember] LongDash = 6,
        [EnumMember] LongDashDotDot = 7,
        [EnumMember] ShortDash = 8,
        [EnumMember] ShortDot = 9,
        [EnumMember] ShortDashDot = 10,
        [EnumMember] None = 11, [EnumMember] Custom = 12, [EnumMember] Triangle = 13, [EnumMember] Horizontal = 14,
        /// <summary>
        /// These two aliases carry no EnumMember attribute and reuse the values of DashDot and
        /// DashDotDot, so they name the same patterns.
        /// </summary>
        DotDash = DashDot,
        DotDotDash = DashDotDot
    }
}
