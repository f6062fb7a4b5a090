/*
 * Groups the commands a chart's context menu binds to: opening market and pending orders, saving
 * and printing the chart, saving and loading patterns with separate Mgm variants, and starting or
 * stopping bidding. Every command has a setter, so whoever builds the object assigns them. The
 * interface raises both changing and changed notifications.
 */
using System.ComponentModel;
using System.Windows.Input;
using GarsaVik.Client.GFX.Models.ChartWindowModel;
using GarsaVik.Client.GFX.Models.TradingWindowsModels;
using GarsaVik.Client.EnumExtensions;

namespace GarsaVik.Client.ViewModel.ContextMenu
{
    public interface IContextMenuCommands : INotifyPropertyChanged, INotifyPropertyChanging
    {
        ICommand OpenOrderCommand { get; set; }
        ICommand OpenPendingOrderCommand { get; set; }
        ICommand SaveChartCommand { get; set; }
        ICommand PrintChartCommand { get; set; }
        ICommand SavePatternCommand { get; set; }
        ICommand LoadPatternCommand { get; set; }
        ICommand SavePatternMgmCommand { get; set; }
        ICommand LoadPatternMgmCommand { get; set; }
        ICommand StartBiddingCommand { get; set; }
        ICommand StopBiddingCommand { get; set; }
    }
}
