/*
 * Activation lifecycle states numbered from 0: NotActivatedYet, Activated, then Deactivated.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums
{
	public enum ActivationStatus
	{
		NotActivatedYet,
		Activated,
		Deactivated
	}
}
