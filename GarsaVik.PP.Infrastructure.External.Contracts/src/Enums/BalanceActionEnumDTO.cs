/*
 * Balance operation kinds: withdrawal and deposit, each with an internal variant.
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
