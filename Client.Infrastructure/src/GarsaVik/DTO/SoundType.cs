/*
 * Volume levels that data contract serialization writes as the strings "1", "2" and "3".
 */
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
	[DataContract]
	public enum SoundType
	{
		[EnumMember(Value = "1")]
		Quiet = 1,
		[EnumMember(Value = "2")]
		Soft,
		[EnumMember(Value = "3")]
		Loud
	}
}
