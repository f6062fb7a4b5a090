/*
 * Three sound levels that the data contract serializes as the strings "1", "2" and "3" rather than
 * as member names.
 */
using System.Runtime.Serialization;

using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.DTO.Signals
{
    [DataContract]
    public enum SoundType
    {
        [EnumMember(Value = "1")]
        Quiet = 1,
        [EnumMember(Value = "2")]
        Soft = 2,
        [EnumMember(Value = "3")]
        Loud = 3,
    }
}
