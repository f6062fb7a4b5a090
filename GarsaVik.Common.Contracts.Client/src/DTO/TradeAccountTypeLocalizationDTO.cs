using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
	/// <summary>
	/// Trade account type localization Data Transfer Object.
	/// </summary>
	[DataContract]
	[KnownType(typeof(BaseLocalizableDTO))]
	public class TradeAccountTypeLocalizationDTO : BaseLocalizableDTO
	{
	}
}
