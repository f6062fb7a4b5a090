/*
 * Exposed as the MEF export for IContextMenuCommands, this holds context-menu commands for orders,
 * chart saving and printing, pattern loading and saving, and bidding. Nothing here creates the
 * commands; other code assigns them through the public setters.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using GarsaVik.Client.ViewModel.Common;

namespace GarsaVik.Client.ViewModel.ContextMenu
{
    [Export(typeof (IContextMenuCommands))]
    public sealed class ContextMenuCommands : ViewModelBase, IContextMenuCommands
    {
        public ICommand OpenOrderCommand { get; set; }
        public ICommand OpenPendingOrderCommand { get; set; }

        public ICommand SaveChartCommand { get; set; }
        public ICommand PrintChartCommand { get; set; }
        public ICommand SavePatternCommand { get; set; }
        public ICommand LoadPatternCommand { get; set; }

        public ICommand SavePatternMgmCommand { get; set; }
        public ICommand LoadPatternMgmCommand { get; set; }

        public ICommand StartBiddingCommand { get; set; }
        public ICommand StopBiddingCommand { get; set; }
    }
}
