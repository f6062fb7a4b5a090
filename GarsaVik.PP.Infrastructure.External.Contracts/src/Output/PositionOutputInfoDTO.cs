/*
 * Wraps a single position together with a flag that, per its comment, tells whether any positions
 * exist.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Nothing links the two members, so Position may be null whatever the flag says.
    /// </summary>
    [DataContract]
    public class PositionOutputInfoDTO
    {
        /// <summary>
        /// Позиция
        /// </summary>
        [DataMember(Name = "position", Order = 1)]
        public PositionOutputDTO Position { get; set; }

        /// <summary>
        /// Содержит ли какие-либо позиции
        /// </summary>
        [DataMember(Name = "isContainsAny", Order = 2)]
        public bool IsContainsAny { get; set; }
    }
}
