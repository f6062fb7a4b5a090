/*
 * Internal subclass of MoneyTransferLogVm that adds nothing. It forwards every constructor
 * argument unchanged, so it acts the same under a separate type.
 */
using System;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Model.Client.Trade;

namespace GarsaVik.Client.ViewModel.Reports
{
    internal sealed class FakeMoneyTransferLogVm : MoneyTransferLogVm
    {
        public FakeMoneyTransferLogVm(int number, int? partiallyNumber, DateTime created, string comment, decimal profit, MoneyTransactionType type) 
            : base(number, partiallyNumber, created, comment, profit, type)
        {
        }
    }
}
