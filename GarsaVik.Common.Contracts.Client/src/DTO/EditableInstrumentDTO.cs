using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	/// <summary>
	/// Instrument as the management services edit it.
	/// </summary>
	[DataContract]
	[KnownType(typeof(InstrumentDTO))]
	public class EditableInstrumentDTO : InstrumentDTO
	{
	}
}
