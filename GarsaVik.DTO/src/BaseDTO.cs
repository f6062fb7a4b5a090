/*
 * Id has no DataMember, so data-contract serialization leaves it out.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
	[Serializable]
	[DataContract]
	public abstract class BaseDTO
	{
		public Guid Id { get; set; }
	}
}
