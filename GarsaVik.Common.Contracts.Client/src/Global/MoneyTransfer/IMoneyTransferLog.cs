/*
 * Read-only record of a money movement: Summ, account balance, transaction reason, date, and
 * descriptions of the entry and its rule.
 */
using System;

namespace GarsaVik.Common.Contracts.Client.Global.MoneyTransfer
{
    public interface IMoneyTransferLog
    {
        string Description { get; }
        DateTime Date { get; }
        string RuleDescription { get; }
        decimal Summ { get; }
        decimal AccountBalance { get; }
        TransactionReasons TransactionReason { get; }
    }
}
