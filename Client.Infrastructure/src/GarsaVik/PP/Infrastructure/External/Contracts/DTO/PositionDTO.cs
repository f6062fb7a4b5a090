/*
 * Data contract that carries only a position Id.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
	[DataContract]
	public class PositionDTO
	{
		public PositionDTO() { }

        /// <summary>
        /// A [DataMember] with no Name keeps the property name Id as the serialized member name.
        /// </summary>
        [DataMember]
		public Guid Id { get; set; }
	}
}
