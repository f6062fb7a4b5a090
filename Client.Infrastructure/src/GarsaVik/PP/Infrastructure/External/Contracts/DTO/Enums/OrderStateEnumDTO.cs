/*
 * Order states numbered 0 to 3 in order, with Inactive set apart at 100.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums
{
	public enum OrderStateEnumDTO
	{
		PendingOpen,
		Canceled,
		Executed,
		PendingClose,
		Inactive = 100
	}
}
