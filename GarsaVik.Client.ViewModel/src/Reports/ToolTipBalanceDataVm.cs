/*
 * Plain data holder for one balance-chart tooltip, with no logic beyond the default number format
 * set in the constructor.
 */
using System;
using System.Windows;

namespace GarsaVik.Client.ViewModel.Reports
{
    public sealed class ToolTipBalanceDataVm : ViewModelBase
    {
        public ToolTipBalanceDataVm()
        {
            // "n2" is the standard .NET numeric format with group separators and two decimals, so
            // 1234.5 shows as 1,234.50 under an English culture.
            ValueStringFormat = "n2";
        }

        public string Number { get; set; }
        public decimal Amount { get; set; }
        public string SecondGridRowText { get; set; }
        public DateTime Date { get; set; }
        public decimal Balance { get; set; }
        public string PositionNumber { get; set; }
        public string OrderType { get; set; }
        public decimal AmountOfDepositOrWithdrawal { get; set; }
        public decimal Profit { get; set; }
        public string FourthGridRowText { get; set; }
        public Visibility IsClosedPositionVisibility { get; set; }
        public Visibility IsMoneyTransferVisibility { get; set; }
        public string ValueStringFormat { get; set; }
        public bool IsOnlyBalanceToShow { get; set; }
    }
}
