/*
 * Execution kinds: Buy and Sell are 0 and 1, the limit pair 2 and 3, and the stop pair 4 and 5.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums
{
	public enum ExecutionRuleEnumDTO
	{
		Buy,
		Sell,
		BuyLimit,
		SellLimit,
		BuyStop,
		SellStop
	}
}
