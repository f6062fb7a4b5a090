/*
 * Lists the four kinds of account: demo, trader, manager and investor.
 */
namespace GarsaVik.Common.Contracts.Client.AMS
{
    public enum AccountType
    {
        Demo,
        Trader,
        Manager,
        Investor
    }
}
