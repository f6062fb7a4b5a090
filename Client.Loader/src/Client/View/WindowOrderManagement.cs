using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Client.Contracts;
using Client.UIX;
using GarsaVik.Client.Contracts.HistoryTrading;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Trade.OrderManagement;
using GarsaVik.Common.NormeRix.NormeRix;
using GarsaVik.Common.UI.Windows;
using GarsaVik.Model.Client.Development.Testing;
using Model;
using Model.Client;
using NLog;

namespace Client.View
{
    /// <summary>
    /// The order management of the trade workspace, the trade view model's and the main window's
    /// WindowOrderManagement: it opens the order windows of the trade account logged in to (a new
    /// market or pending order, the close or modification of an open position, the modification or
    /// cancellation of a pending order), one at a time, owned by the main window and at the place
    /// the user moved the last one to. Trade commands can run while a trade account is logged in
    /// to; the login and logout events of the event manager announce the change.
    /// </summary>
    [Export(typeof(IWindowOrderManagement))]
    public class WindowOrderManagement : IWindowOrderManagement, IOrderPresenter
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private readonly IEventManager eventManager;
        private readonly IUserSettingsProvider userSettingsProvider;
        private readonly XmlClientSettingsProvider clientSettings;

        public WindowOrderManagement(IEventManager eventManager, IUserSettingsProvider userSettingsProvider, XmlClientSettingsProvider clientSettings)
        {
            this.eventManager = eventManager;
            this.userSettingsProvider = userSettingsProvider;
            this.clientSettings = clientSettings;
            eventManager.ShowPane<AccountLoggedInEvent>(OnAccountLoggedIn);
            eventManager.ShowPane<AccountLoggedOutEvent>(OnAccountLoggedOut);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Import]
        protected IClientTradeProcessor ClientTradeProcessor { get; set; }

        [Import]
        protected IUserManager UserManager { get; set; }

        [Import]
        protected IInstrumentsVm InstrumentsVm { get; set; }

        [Import]
        protected IUserInterface UserInterface { get; set; }

        /// <summary>
        /// The positions whose rows open the close window.
        /// </summary>
        [Import(typeof(TradeVm))]
        protected TradeViewModelBase TradeVm { get; set; }

        [Import(typeof(IChartManager))]
        private IChartManager TradeChartManager { get; set; }

        /// <summary>
        /// Makes the tick chart of the instrument that an order window shows.
        /// </summary>
        protected virtual IChartManager ChartManager
        {
            get { return TradeChartManager; }
        }

        /// <summary>
        /// The order windows' settings in the settings file (whether stops are typed in pips), read
        /// at each opening since loading the file replaces them.
        /// </summary>
        protected virtual IWindowOrderManagementSettings Settings
        {
            get { return clientSettings.CurrentSettings.WindowOrderManagementSettings; }
        }

        /// <summary>
        /// The directions a new order may take.
        /// </summary>
        protected virtual PositionTradeFilter TradeFilter
        {
            get { return PositionTradeFilter.All; }
        }

        public virtual bool CanExecuteTradeCommand
        {
            get { return ClientTradeProcessor.HasCurrentAccount; }
        }

        /// <summary>
        /// A new order of the instrument whose id is given (any other value: the first instrument).
        /// </summary>
        public void OpenNewOrderWindow(object value)
        {
            OpenOrder(InstrumentOf(value is Guid ? (Guid)value : Guid.Empty), null, 0);
        }

        /// <summary>
        /// A new pending order of the instrument: the parameters are its type and its price.
        /// </summary>
        public void OpenNewOrderWindow(Guid symbol, object[] parameters)
        {
            OpenOrder(InstrumentOf(symbol), (DirectionClient)parameters[0], (double)parameters[1]);
        }

        /// <summary>
        /// Whether a pending order of the type can stand at the price.
        /// </summary>
        public bool CanOpenPendingOrderAt(DirectionClient direction, Guid symbol, double price)
        {
            var instrument = InstrumentOf(symbol);
            return instrument != null && OpenOrderViewModel.OnOpenPendingOrder_CanExecute(direction, instrument, price);
        }

        /// <summary>
        /// The close or modification of the open position of this id.
        /// </summary>
        public void OpenPositionWindow(Guid positionId)
        {
            var position = TradeVm.ActivePositions.FirstOrDefault(p => ((IIdentifiable)p.Model).Id == positionId);
            if (position != null)
            {
                ClosePosition(position);
            }
        }

        /// <summary>
        /// The modification or cancellation of the pending order.
        /// </summary>
        public void OpenPendingOrderWindow(ClientPosition pendingOrder)
        {
            ModifyPendingOrder(pendingOrder, InstrumentsVm.GetInstrumentVm(pendingOrder.InstrumentId));
        }

        public void Dispose()
        {
            eventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountLoggedIn);
            eventManager.ResolveAddin<AccountLoggedOutEvent>(OnAccountLoggedOut);
            OnDispose();
        }

        /// <summary>
        /// The instrument of the id; null (the order window takes the first one) when there is none.
        /// </summary>
        protected virtual InstrumentVm InstrumentOf(Guid symbol)
        {
            return InstrumentsVm.GetInstrumentVm(symbol);
        }

        /// <summary>
        /// The window of a new order, at the minimum lot; a pending order of the type given at the price.
        /// </summary>
        protected virtual void OpenOrder(InstrumentVm instrument, DirectionClient? pendingType, double pendingPrice)
        {
            var viewModel = new OpenOrderViewModel(instrument, UserManager, InstrumentsVm.Instruments, ClientTradeProcessor,
                ClientTradeProcessor.Current.TradeAccountType.MinLot, ChartManager, UserInterface, TradeFilter, Log, Settings);
            if (pendingType.HasValue)
            {
                viewModel.SetExecutionRule(pendingType.Value, pendingPrice);
            }
            Show(viewModel);
        }

        protected virtual void ClosePosition(ActivePositionViewModel position)
        {
            Show(new CloseOrderViewModel(position, UserManager, position.InstrumentVm, InstrumentsVm.Instruments, ClientTradeProcessor, ChartManager,
                UserInterface, Log, Settings));
        }

        protected virtual void ModifyPendingOrder(ClientPosition position, InstrumentVm instrument)
        {
            Show(new ModificationPendingOrderViewModel(position, UserManager, instrument, InstrumentsVm.Instruments, ClientTradeProcessor, ChartManager,
                UserInterface, Log, Settings));
        }

        protected virtual void OnDispose()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnAccountLoggedIn(AccountLoggedInEvent message)
        {
            OnPropertyChanged("CanExecuteTradeCommand");
        }

        private void OnAccountLoggedOut(AccountLoggedOutEvent message)
        {
            OnPropertyChanged("CanExecuteTradeCommand");
        }

        /// <summary>
        /// Shows the order window until the order is done or the user closes it; the window then
        /// keeps its place for the next one and its view model is disposed.
        /// </summary>
        private void Show(BaseOrderViewModel viewModel)
        {
            var wrapper = new BaseWindowWrapper { Content = new OrderManagementView { DataContext = viewModel } };
            wrapper.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("Title") { Source = viewModel });
            var window = new BaseWindow
            {
                Content = wrapper,
                Owner = Application.Current.MainWindow,
                SizeToContent = SizeToContent.WidthAndHeight
            };

            var location = userSettingsProvider.OrderWindowPosition;
            if (location != new Point())
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                window.Left = location.X;
                window.Top = location.Y;
            }

            // The order's answer may come on another thread.
            PropertyChangedEventHandler completed = (sender, e) =>
            {
                if (e.PropertyName == "IsCompleted" && viewModel.IsCompleted)
                {
                    window.Dispatcher.BeginInvoke(new Action(window.Close));
                }
            };
            viewModel.PropertyChanged += completed;
            window.Closed += (sender, e) =>
            {
                viewModel.PropertyChanged -= completed;
                userSettingsProvider.OrderWindowPosition = new Point(window.Left, window.Top);
                viewModel.Dispose();
            };
            window.ShowDialog();
        }
    }
}
