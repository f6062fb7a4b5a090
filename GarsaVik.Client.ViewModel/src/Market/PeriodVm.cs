/*
 * Wraps a period and works out its display name and its length in minutes once, when it is
 * constructed.
 */
using System;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Client.ViewModel.Market
{
    public sealed class PeriodVm : ViewModelBase<Period>
    {
        public PeriodVm(Period model) : base(model)
        {
            // Both values stay fixed afterwards because their setters are private.
            this.Name = this.Model.ToString();
            this.Minutes = this.Model.ToMinutes();
        }

        public String Name { get; private set; }
        public Int32 Minutes { get; private set; }
    }
}
