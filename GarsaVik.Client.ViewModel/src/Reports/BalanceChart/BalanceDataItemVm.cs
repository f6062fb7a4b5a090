/*
 * Checkable list item with a description and optional strategy id. Setting Checked always raises
 * its change notification, even when the value is unchanged.
 */
using System;

namespace GarsaVik.Client.ViewModel.Reports.BalanceChart
{
    public sealed class BalanceDataItemVm : ViewModelBase, IPartiallyVisible
    {
        private bool _checked;

        public BalanceDataItemVm()
        {
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                OnPropertyChanged("Checked");
            }
        }

        public string Description { get; set; }

        public Guid? StrategyId { get; set; }

        public bool IsPartiallyVisible { get; set; }
    }
}
