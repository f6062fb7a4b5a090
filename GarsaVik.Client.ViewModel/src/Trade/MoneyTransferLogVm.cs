/*
 * History row for a money transfer. It gets a new random ID, an empty instrument id and no
 * strategy. Its lots cell shows "balance" across ten merged columns. ExecutionRuleInfo shows the
 * transfer type, and DateClosed equals the creation date.
 */
using System;
using GarsaVik.Client.LayoutControls.Models;
using GarsaVik.Model.Client.Trade;

namespace GarsaVik.Client.ViewModel.Trade
{
    public class MoneyTransferLogVm : BaseResultHistoryWatchVm
    {
        public MoneyTransferLogVm(int number, int? partiallyNumber, DateTime created, string comment, decimal profit, MoneyTransactionType type)
            :
            base(Guid.NewGuid(), number, partiallyNumber, created, comment, profit, Guid.Empty, default (Guid?))
        {
            LotsFormatted = new MergeableString("balance", 0M)
            {
                ColumnSpan = 10
            };
            Type = type;
        }

        public override string ExecutionRuleInfo { get { return Type.ToString(); } }

        public override DateTime DateClosed { get { return DateCreated; } }

        public MoneyTransactionType Type { get; private set; }
    }
} 
