/*
 * View model for one instrument row in a report, holding its symbol, amount, profit and instrument
 * id. Only Checked raises a property change; the other properties are set without notification
 * from here.
 */
namespace GarsaVik.Client.ViewModel.Reports
{
    using System;
    using GarsaVik.Client.ViewModel.Reports.BalanceChart;

    public sealed class SymbolItemVm : ViewModelBase, IPartiallyVisible
    {
        #region Fields

        private bool _checked;

        #endregion

        #region Constructors

        public SymbolItemVm()
        {
            
        }

        #endregion
        #region Properties

        public bool Checked
        {
            get
            {
                return _checked;
            }

            set
            {
                // Setting the same value raises no change notification.
                if (_checked == value)
                {
                    return;
                }

                _checked = value;
                OnPropertyChanged("Checked");
            }
        }

        public string Symbol { get; set; }

        public string ToolTip { get; set; }

        public AmountWithWidthVm Amount { get; set; }

        public decimal Profit { get; set; }

        public Guid InstrumentId { get; set; }

        public bool IsPartiallyVisible { get; set; }

        #endregion
    }
}
