/*
 * Reasons an order closed, numbered 0 to 4 starting with NotSupports at 0.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums
{
	public enum OrderCloseReasonEnumDTO
	{
		NotSupports,
		UserCancel,
		PositionClosed,
		Expired,
		ExecutionFailed
	}
}
