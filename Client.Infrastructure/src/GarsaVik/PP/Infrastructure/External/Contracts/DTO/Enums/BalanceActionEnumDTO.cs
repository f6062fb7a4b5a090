/*
 * Balance movement kinds numbered 0 to 3, with the two internal kinds after the plain withdraw and
 * deposit.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums
{
	public enum BalanceActionEnumDTO
	{
		Withdraw,
		Deposit,
		InternalWithdraw,
		InternalDeposit
	}
}
