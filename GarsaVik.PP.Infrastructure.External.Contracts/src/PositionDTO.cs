/*
 * Identifies a position by its Guid alone.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class PositionDTO
    {
        /// <summary>
        /// No Name is given, so it serializes as Id.
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }
    }
}
