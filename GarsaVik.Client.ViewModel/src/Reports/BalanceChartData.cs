/*
 * Declares a report period filter, which holds the list of offered periods, a chosen DatePeriod
 * and read-only From and To dates. It also declares a reports toolbar that adds a save folder and
 * save, date-range and refresh commands.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using GarsaVik.Client.GFX.Charts;
using GarsaVik.Client.ViewModel.Reports.BalanceChart;
using GarsaVik.Client.ViewModel.Trade;

// ReSharper disable once CheckNamespace
namespace GarsaVik.Client.ViewModel.Reports
{
    public interface IPositionPeriodFilterVm : INotifyPropertyChanged, IDisposable
    {
        ObservableCollection<DatePeriod> DatePeriodArray { get; }
        DatePeriod SelectedDatePeriod { get; set; }
        DateTime From { get; }
        DateTime To { get; }
    }

    /// <summary>
    /// Because it inherits the filter, a toolbar view model also notifies of changes and is
    /// disposable.
    /// </summary>
    public interface IReportsToolBarVm: IPositionPeriodFilterVm
    {
        string ReportSaveFolder { get; set; }
		System.Windows.Input.ICommand SaveCommand { get; set; }
        System.Windows.Input.ICommand OpenDateRangeCommand { get; }
        System.Windows.Input.ICommand RefreshCommand { get; set; }
    }
}
