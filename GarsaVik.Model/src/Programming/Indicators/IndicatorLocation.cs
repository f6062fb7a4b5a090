/*
 * Flags enum, so Chart | SeparateWindow gives 3, meaning both placements at once.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Model.Programming.Indicators
{
    [DataContract, System.Flags]
    public enum IndicatorLocation
    {
        [EnumMember] Chart = 1,
        [EnumMember] SeparateWindow = 2
    }
}
