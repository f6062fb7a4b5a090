/*
 * Result for one closed position, giving the position data and an integer error code under the
 * wire names "position" and "error".
 */
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    [DataContract]
    public class ClosePositionsOutputDTO
    {
        [DataMember(Order = 1, Name = "position")]
        public PositionOutputDTO Position { get; set; }

        [DataMember(Order = 2, Name = "error")]
        public int Error { get; set; }
    }
}
