using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	/// <summary>
	/// Instrument localization Data Transfer Object.
	/// </summary>
	[DataContract]
	[KnownType(typeof(BaseLocalizableDTO))]
	public class EditableInstrumentLocalizationDTO : BaseLocalizableDTO
	{
		[DataMember]
		public string Description { get; set; }
	}
}
