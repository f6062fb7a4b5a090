/*
 * Account entity with a settable balance, owner and number, a read-only currency, and a method
 * that returns its AccountType.
 */
using System;

using GarsaVik.Common.Contracts.Client.Global.MoneyTransfer;

namespace GarsaVik.Common.Contracts.Client.Global.Trade
{
    public interface IAccount : IDbEntity
    {
        decimal Balance { get; set; }
        AccountType GetAccountType();
        Guid CurrencyID { get;}
        Guid UserID { get;set;}
        string Number { get;set;}
    }
}
