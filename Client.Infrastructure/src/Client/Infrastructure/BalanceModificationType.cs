using GarsaVik.DTO;

namespace Client.Infrastructure
{
	/// <summary>
	/// Balance notification kinds beside the server's: None is none of the kinds the server declares.
	/// </summary>
	internal static class BalanceModificationType
	{
		internal const NotificationBalanceDTO.ModificationReasone None = (NotificationBalanceDTO.ModificationReasone)(-1);
	}
}
