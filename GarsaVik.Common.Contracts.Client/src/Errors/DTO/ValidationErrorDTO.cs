/*
 * Serializable pair of a property name and its validation error message.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Errors.DTO
{

    [DataContract]
    public class ValidationErrorDTO
	{
		[DataMember]
		public string PropertyName { get; set; }

		[DataMember]
		public string ErrorMessage { get; set; }
	}
}
