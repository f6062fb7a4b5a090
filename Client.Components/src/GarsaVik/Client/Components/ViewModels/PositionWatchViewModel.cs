namespace GarsaVik.Client.Components.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Globalization;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using global::Client.Components;
    using global::Client.Contracts;
    using global::Common.UI;
    using global::Model;
    using global::Model.Client;
    using GarsaVik.Client.Components.Views.Popups;
    using GarsaVik.Client.ViewModel.Chart;
    using GarsaVik.Client.ViewModel.Common;
    using GarsaVik.Client.ViewModel.Market;
    using GarsaVik.Client.ViewModel.Trade;
    using GarsaVik.Client.ViewModel.Trade.OrderManagement;
    using GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers;
    using GarsaVik.Common.NormeRix.NormeRix;
    using GarsaVik.Common.UI.Windows;
    using GarsaVik.Model.Client.Login.Enums;
    using GarsaVik.Model.Client.Trade;
    using GarsaVik.Model.Client.Trade.Events;
    using ModificationType = GarsaVik.Model.Client.Trade.ModificationType;

    using NLog;

    /// <summary>
    /// De view model listado de posiciones.
    /// </summary>
    internal sealed class PositionWatchViewModel : BasePositionsViewModel, IGridSortableViewModel
    {
        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const string TsContent100 = "100";

        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const string TsContent200 = "200";

        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const string TsContent300 = "300";

        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const string TsContent500 = "500";

        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const string TsContent1000 = "1000";

        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const int TsValue100 = 100;

        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const int TsValue200 = 200;

        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const int TsValue300 = 300;

        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const int TsValue500 = 500;

        /// <summary>
        /// Opción que permite crear un trailing stop custom.
        /// </summary>
        public const int TsValue1000 = 1000;

        /// <summary>
        /// Opción que permite crear un trailing stop que se elimina por la cruz.
        /// </summary>
        public const string TsValueNo = "No";

        /// <summary>
        /// El logger de la clase.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// El comando de creación del ts personalizado.
        /// </summary>
        private Lazy<ICommand> _createTrailingStopCommand;

        /// <summary>
        /// El trailing stop.
        /// </summary>
        private int _trailingStop;

        /// <summary>
        /// Indica si esta seleccionado el trailing stop.
        /// </summary>
        private bool _isTrailingStopChecked;

        /// <summary>
        /// Los valores de los trailing stop.
        /// </summary>
        private ObservableCollection<ContextMenuItemViewModel> _trailingStopValues;

        /// <summary>
        /// El comando de c. check del ts.
        /// </summary>
        private ICommand _trailingStopCheckedCommand;

        /// <summary>
        /// El view model del ts.
        /// </summary>
        private TrailingStopViewModel _trailingStopViewModel;

        /// <summary>
        /// La ventana del ts.
        /// </summary>
        private BaseWindow _trailingStopWindow;

        /// <summary>
        /// El vm de trading.
        /// </summary>
        private TradeVm _tradeVm;

        /// <summary>
        /// Indica si esta activo el ts.
        /// </summary>
        private bool _isTrailingStopButtonEnabled;

        /// <summary>
        /// Indica si se esta cerrando todas las posiciones.
        /// </summary>
        private bool _isClosing;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="PositionWatchViewModel"/>.
        /// </summary>
        public PositionWatchViewModel()
        {
            // 20 is also the dialog's fallback when the distance is 0.
            this._trailingStop = 20;
            this.CreateCustomTrailingStopCommand = new DelegateCommand(
                this.CreateCustomTrailingStopCommandExecute,
                () => this.TradeVm.SelectedPosition != null);

            this.CloseAllPositionsCommand = new DelegateCommand(
                this.CloseAllPositionsCommandExecute,
                this.CloseAllPositionsCommandCanExecute);

            this.ClosePositionCommand = new TypedCommand<PositionViewModel>(
                this.ClosePositionCommandExecute,
                (PositionViewModel position) => this.IsDealer);

            Logger.Debug(SimpleJsonStructure.UpdatePolicies(120002));
            this.PositionsTableViewSettingsVm.VisibleContent = Visibility.Visible;
        }

        /// <summary>
        /// Obtiene o establece el trade vm.
        /// </summary>
        [Import]
        private TradeVm TradeVm
        {
            get
            {
                return this._tradeVm;
            }

            set
            {
                this._tradeVm = value;
                this.TradeViewModel = value;
                // The handler is removed from the instance just assigned before being added, so
                // assigning the same instance again never attaches it twice.
                this.UnsubcribeVm();
                this._tradeVm.PropertyChanged += this.OnPropertyChangedTradeVm;
            }
        }

        /// <summary>
        /// Obtiene los settings.
        /// </summary>
        [Import(typeof(IPositionWatchSettings))]
        public IGridSortableSettings Settings { get; private set; }

        /// <summary>
        /// Obtiene el vm de instrumentos.
        /// </summary>
        [Import]
        public IInstrumentsVm Instruments { get; private set; }

        /// <summary>
        /// Obtiene o establece el servicio de System Log.
        /// </summary>
        [Import]
        private ISystemLog SystemLog { get; set; }

        /// <summary>
        /// Obtiene o establece un valor del tipo ICachedTradeProcessor.
        /// </summary>
        [Import]
        private IClientTradeProcessor ClientTradeProcessor { get; set; }

        /// <summary>
        /// Obtiene o establece el vm del chart.
        /// </summary>
        [Import]
        private IChartViewManager ChartViewManagerImp
        {
            set { this.ChartViewManager = value; }
        }

        /// <summary>
        /// Obtiene o establece el vm del chart de gestión.
        /// </summary>
        [Import]
        private IManagementChartViewManager ManagementChartViewManagerImp
        {
            set { this.ManagementChartViewManager = value; }
        }

        /// <summary>
        /// Obtiene o establece un valor indicando si esta seleccionado el ts.
        /// </summary>
        public bool IsTrailingStopChecked
        {
            get
            {
                return this._isTrailingStopChecked;
            }

            set
            {
                this._isTrailingStopChecked = value;
                this.OnPropertyChanged("IsTrailingStopChecked");
            }
        }

        /// <summary>
        /// Obtiene o establece el vm para las opciones de TrailingStop.
        /// </summary>
        public int TrailingStop
        {
            get
            {
                return this._trailingStop;
            }

            set
            {
                this._trailingStop = value;
                this.OnPropertyChanged("TrailingStop");
                // Every assignment clears the checked flag, including the one made when the
                // selection changes.
                this.IsTrailingStopChecked = false;
            }
        }

        /// <summary>
        /// Obtiene o establece si el botón esta habilitado.
        /// </summary>
        public bool IsTrailingStopButtonEnabled
        {
            get
            {
                return this._isTrailingStopButtonEnabled;
            }

            set
            {
                if (this._isTrailingStopButtonEnabled == value)
                {
                    return;
                }

                this._isTrailingStopButtonEnabled = value;
                this.OnPropertyChanged("IsTrailingStopButtonEnabled");
            }
        }

        /// <summary>
        /// Obtiene o establece del vm los valores de los trailingstop.
        /// </summary>
        public ObservableCollection<ContextMenuItemViewModel> TrailingStopValues
        {
            get
            {
                // Built once on first read. Entry 0 must stay the "No" entry: it is the only one
                // whose parameter is a string, and OnPropertyChangedTradeVm checks it by index.
                // The presets carry boxed ints.
                return this._trailingStopValues
                       ?? (this._trailingStopValues = new ObservableCollection<ContextMenuItemViewModel>
                                {
                                    new ContextMenuItemViewModel { Content = GarsaVik.Client.Components.ResourcesLocalization.Resources.PositionWatchView_PopupTradeAccountsPopup_ButtonBtnDeleteTS_TextBlock_Text, Command = this.TrailingStopCheckedCommand, CommandParameter = "No", IsChecked = true },
                                    new ContextMenuItemViewModel { Content = ChartStruct.LayoutContent(120003), Command = this.TrailingStopCheckedCommand, CommandParameter = TsValue100 },
                                    new ContextMenuItemViewModel { Content = ChartStruct.LayoutContent(120004), Command = this.TrailingStopCheckedCommand, CommandParameter = TsValue200 },
                                    new ContextMenuItemViewModel { Content = ChartStruct.LayoutContent(120005), Command = this.TrailingStopCheckedCommand, CommandParameter = TsValue300 },
                                    new ContextMenuItemViewModel { Content = ChartStruct.LayoutContent(120006), Command = this.TrailingStopCheckedCommand, CommandParameter = TsValue500 },
                                    new ContextMenuItemViewModel { Content = ChartStruct.LayoutContent(120007), Command = this.TrailingStopCheckedCommand, CommandParameter = TsValue1000 }
                                });
            }
        }

        /// <summary>
        /// Obtiene un valor indicando si es dealer.
        /// </summary>
        public bool IsDealer
        {
            get
            {
                if (this.TradeVm != null)
                {
                    if (this.TradeVm.Model != null)
                    {
                        // This returns the negation of the model's IsDealer flag. It is false
                        // whenever TradeVm or its Model is null. The close-one command's
                        // CanExecute depends on it.
                        return !this.TradeVm.Model.IsDealer;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Obtiene el comando TrailingStopCheckedCommand
        /// </summary>
        private ICommand TrailingStopCheckedCommand
        {
            // Created lazily so that every entry in TrailingStopValues shares this one command
            // instance.
            get { return this._trailingStopCheckedCommand ?? (this._trailingStopCheckedCommand = new TypedCommand<object>(this.TrailingStopCheckedCommandExecute)); }
        }

        /// <summary>
        /// Obtiene o establece el comando de crear un trailling stop.
        /// </summary>
        public ICommand CreateCustomTrailingStopCommand
        {
            get { return this._createTrailingStopCommand.Value; }
            private set
            {
                this._createTrailingStopCommand = new Lazy<ICommand>(
                    () => value);
                this.OnPropertyChanged("CreateCustomTrailingStopCommand");
            }
        }

        /// <summary>
        /// Ejecuta el CanExecute del comando CloseAllPositionsCommand
        /// </summary>
        /// <returns>Indica si el command de cerrar todas las posiciones se puede ejecutar o no</returns>
        private bool CloseAllPositionsCommandCanExecute()
        {
            // Closing all requires a TradeVm, at least one active position and a model whose
            // IsDealer flag is false.
            if (this.TradeVm != null)
            {
                if (this.TradeVm.ActivePositions.Count > 0)
                {
                    if (this.TradeVm.Model != null)
                    {
                        return !this.TradeVm.Model.IsDealer;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Actualiza el acceso al trailing stop.
        /// </summary>
        /// <param name="tradeVm">El vm del trading.</param>
        /// <returns>Un valor indicando si está activo o no.</returns>
        private static bool UpdateTrailingStopButtonEnabled(TradeViewModelBase tradeVm)
        {
            return tradeVm.SelectedPosition != null;
        }

        /// <summary>
        /// Ejecuta el comando del boton trailing stop.
        /// </summary>
        private void CreateCustomTrailingStopCommandExecute()
        {
            // The dialog is seeded with the current distance, or 20 when it is 0 (the "No" state).
            // The field keeps the dialog's view model so its value can be read after ShowDialog
            // returns.
            var dialog = new TrailingStopView(
                this._trailingStopViewModel = new TrailingStopViewModel
                {
                    TrailingStop = this.TrailingStop != 0 ? this.TrailingStop : 20,
                    SaveCommand = new DelegateCommand(this.TrailingStopSaveCommandExecute, () => true)
                });
            var window = new BaseWindowWrapper
                             {
                                 Content = dialog,
                                 Title = GarsaVik.Client.Components.ResourcesLocalization.Resources.TrailingStop
                             };

            // With the main window as owner, the dialog stays above it. Width is at least 400 and
            // height follows the content.
            this._trailingStopWindow = new BaseWindow
                                           {
                                               Content = window,
                                               MinWidth = 400,
                                               Owner = Application.Current.MainWindow,
                                               SizeToContent = SizeToContent.Height
                                           };

            // ShowDialog blocks until the dialog closes. It returns true only when
            // TrailingStopSaveCommandExecute has set DialogResult. Any other way of closing it
            // applies nothing.
            bool? result = this._trailingStopWindow.ShowDialog();
            if (result.HasValue)
            {
                if (result.Value)
                {
                    // The order matters. The new value is stored and sent to the trade view model
                    // first. The old custom entry is removed before the scan, so the list never
                    // holds more than one custom entry. For example, with a custom 250 listed,
                    // entering 300 removes 250 and checks the 300 preset, while entering 150
                    // removes 250 and adds a checked 150 entry.
                    this.TrailingStop = this._trailingStopViewModel.TrailingStop;
                    this._tradeVm.SetTralingStop(this.TrailingStop);
                    this.DeleteCustomTrailingStop();
                    bool isCustom = true;
                    foreach (var ts in this.TrailingStopValues)
                    {
                        // The "No" entry's string parameter gives null here, so it falls through
                        // and is unchecked.
                        var option = ts.CommandParameter as int?;
                        if (option.HasValue)
                        {
                            if (option == this.TrailingStop)
                            {
                                isCustom = false;
                                ts.IsChecked = true;
                                continue;
                            }
                        }

                        ts.IsChecked = false;
                    }

                    if (isCustom)
                    {
                        this.TrailingStopValues.Add(new ContextMenuItemViewModel
                        {
                            Content = this.TrailingStop.ToString(CultureInfo.CurrentCulture),
                            Command = this.TrailingStopCheckedCommand,
                            CommandParameter = this.TrailingStop,
                            IsChecked = true
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Elimina el custom trailingstop.
        /// </summary>
        private void DeleteCustomTrailingStop()
        {
            // Only the first int entry outside the presets is removed. That is enough because at
            // most one custom entry is kept. The "No" entry is never removed, since its string
            // parameter fails the int? cast.
            ContextMenuItemViewModel tsToRemove = null;
            foreach (var ts in this.TrailingStopValues)
            {
                var option = ts.CommandParameter as int?;
                if (option.HasValue)
                {
                    if (option != TsValue100)
                    {
                        if (option != TsValue200)
                        {
                            if (option != TsValue300)
                            {
                                if (option != TsValue500)
                                {
                                    if (option != TsValue1000)
                                    {
                                        tsToRemove = ts;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (tsToRemove != null)
            {
                this.TrailingStopValues.Remove(tsToRemove);
            }
        }

        /// <summary>
        /// Se ejecuta cuando se pulsa el ok del ts.
        /// </summary>
        private void TrailingStopSaveCommandExecute()
        {
            if (this._trailingStopWindow != null)
            {
                // Setting DialogResult to true is what makes ShowDialog return true in
                // CreateCustomTrailingStopCommandExecute.
                this._trailingStopWindow.DialogResult = true;
                this._trailingStopWindow.Close();
            }
        }

        /// <summary>
        /// Se ejecuta el command del check del ts.
        /// </summary>
        /// <param name="commandParametr">El parámetro de el command que se ha ejecutado.</param>
        private void TrailingStopCheckedCommandExecute(object commandParametr)
        {
            // An int parameter is a preset or custom distance. The string parameter of the "No"
            // entry sets 0, meaning no trailing stop. Any other type leaves the value unchanged,
            // but it is still sent below.
            var strValue = commandParametr as int?;
            if (strValue.HasValue)
            {
                this.TrailingStop = strValue.Value;
            }
            else
            {
                string valueString = commandParametr as string;
                if (valueString != null)
                {
                    this.TrailingStop = 0;
                }
            }

            // The distance is sent even when it did not change.
            this._tradeVm.SetTralingStop(this.TrailingStop);

            foreach (var ts in this.TrailingStopValues)
            {
                // CommandParameter is object, so == compares references. Each entry matches only
                // when the parameter passed in is the very object stored in that entry, not merely
                // an equal number.
                ts.IsChecked = ts.CommandParameter == commandParametr;
            }
        }

        /// <summary>
        /// Se realiza cuando se ha efectuado un cambio en la vm de trading.
        /// </summary>
        /// <param name="sender">El sender del evento.</param>
        /// <param name="e">El argumento de evento.</param>
        private void OnPropertyChangedTradeVm(object sender, PropertyChangedEventArgs e)
        {
            // This reacts to only one property name, taken from ChartStruct.LayoutContent. All
            // other notifications are ignored.
            if (e.PropertyName == ChartStruct.LayoutContent(120008))
            {
                this.UpdateDragData();

                // The list is reset before it is rebuilt from the selected position: the custom
                // entry is dropped and every entry unchecked.
                this.DeleteCustomTrailingStop();
                foreach (var ts in this.TrailingStopValues)
                {
                    ts.IsChecked = false;
                }

                // With no selection, every entry stays unchecked, the button is disabled, and
                // TrailingStop keeps its last value.
                if (this.TradeVm.SelectedPosition == null)
                {
                    this.IsTrailingStopButtonEnabled = UpdateTrailingStopButtonEnabled(this._tradeVm);
                    return;
                }

                if (this.TradeVm.SelectedPosition.TrailingStop > 0)
                {
                    bool isOption = false;
                    // Assigning TrailingStop does not call SetTralingStop, so only screen state
                    // changes here. The setter also clears IsTrailingStopChecked.
                    this.TrailingStop = this.TradeVm.SelectedPosition.TrailingStop;
                    foreach (var ts in this.TrailingStopValues)
                    {
                        if (ts.CommandParameter is int)
                        {
                            // The unboxing cast is guarded by the is int test above.
                            if ((int)ts.CommandParameter == this.TradeVm.SelectedPosition.TrailingStop)
                            {
                                ts.IsChecked = true;
                                isOption = true;
                                break;
                            }
                        }
                    }

                    // A distance that matches no preset gets its own checked entry. The next
                    // DeleteCustomTrailingStop removes it again.
                    if (!isOption)
                    {
                        this.TrailingStopValues.Add(new ContextMenuItemViewModel
                        {
                            Content = this.TradeVm.SelectedPosition.TrailingStop.ToString(CultureInfo.CurrentCulture),
                            Command = this.TrailingStopCheckedCommand,
                            CommandParameter = this.TradeVm.SelectedPosition.TrailingStop,
                            IsChecked = true
                        });
                    }
                }
                else
                {
                    // A zero or negative distance is shown as the "No" entry.
                    this.TrailingStop = 0;
                    this.TrailingStopValues[0].IsChecked = true;
                }

                this.IsTrailingStopButtonEnabled = UpdateTrailingStopButtonEnabled(this._tradeVm);
            }
        }

        /// <summary>
        /// Desubscribe la vm de trading.
        /// </summary>
        private void UnsubcribeVm()
        {
            if (this._tradeVm != null)
            {
                this._tradeVm.PropertyChanged -= this.OnPropertyChangedTradeVm;
            }
        }

        /// <summary>
        /// Ejecuta el comando para cerrar todas las posiciones.
        /// </summary>
        private void CloseAllPositionsCommandExecute()
        {
            // The flag is set and cleared synchronously around CloseAll. It only blocks a call
            // that re-enters while CloseAll is still running. The finally clears it even if
            // CloseAll throws.
            if (this._isClosing)
            {
                return;
            }

            try
            {
                this._isClosing = true;
                ClosePositionsManager.CloseAll(this.ClientTradeProcessor, this.DomainEventManager, this.Instruments, this.SystemLog, null, null);
            }
            finally
            {
                this._isClosing = false;
            }
        }

        /// <summary>
        /// Ejecuta el comando para cerrar posiciones.
        /// </summary>
        /// <param name="position">La posición que queremos cerrar.</param>
        private void ClosePositionCommandExecute(PositionViewModel position)
        {
            if (position == null || position.Model == null)
            {
                return;
            }

            // When HasCurrentAccount is false, a message is shown and no close request is sent.
            if (!this.ClientTradeProcessor.HasCurrentAccount)
            {
                SolutionOptionsClientScope.ConnectBookmark().OpenQueue();
                return;
            }

            try
            {
                // This stops a second request for the same position while the first is pending.
                // The flag is cleared on failure, here or in OnClosingOrderError.
                if (position.IsClosingProcess)
                {
                    return;
                }

                position.IsClosingProcess = true;
                // When DisposeActivator is true the position is closed through CancelPendingPosition.
                // Otherwise its lots, current price and comment go to CloseMarketPosition.
                if (position.Model.DisposeActivator())
                {
                    this.ClosePosition(
                        () => this.ClientTradeProcessor.Current.CancelPendingPosition(position.Model.Id, null, null),
                        position);
                }
                else
                {
                    this.ClosePosition(
                        () =>
                        this.ClientTradeProcessor.Current.CloseMarketPosition(
                            position.Model.Id,
                            position.Model.Lots,
                            position.CurrentPrice,
                            -1,
                            position.Comment,
                            null,
                            null,
                            false),
                        position);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and shown after the flag is cleared, so the trader can
                // try the same position again.
                position.IsClosingProcess = false;
                Logger.ErrorException(GarsaVik.Client.Components.ResourcesLocalization.Resources.PositionWatchView_ClosePositionError_Message, ex);
                SolutionOptionsClientScope.ClearSymbol(
                    string.Format(GarsaVik.Client.Components.ResourcesLocalization.Resources.PositionWatchView_ClosePositionError_Message, position.Number),
                    MessageType.Error,
                    false).OpenQueue();
            }
        }

        /// <summary>
        /// Cierra una posición.
        /// </summary>
        /// <param name="func">La función.</param>
        /// <param name="position">La posición.</param>
        private void ClosePosition(
            Func<Task<ClientPosition>> func,
            PositionViewModel position)
        {
            try
            {
                // The request is started inside this try, so a NullReferenceException while
                // starting it is logged and shown. Other exceptions reach the catch in
                // ClosePositionCommandExecute.
                var task = func();
                // The success continuation gets the instrument model, the account value and the
                // operation kind. The kind follows the same DisposeActivator test used to pick the
                // close call: true gives PendingClosed, false gives Closed.
                TaskContinuations.FreeDatabase(
                    task,
                    this.OnOrderIsClosed,
                    Tuple.Create(
                        position.InstrumentVm.Model,
                        this.ClientTradeProcessor.Current.TradeAccountType.DisableLine,
                        position.Model.DisposeActivator()
                            ? OrderOperation.PendingClosed
                            : OrderOperation.Closed));
                // The position is passed so the error handler can clear its IsClosingProcess flag.
                TaskContinuations.ClearSymbol(task, OnClosingOrderError, position);
            }
            catch (NullReferenceException ex)
            {
                Logger.ErrorException(GarsaVik.Client.Components.ResourcesLocalization.Resources.PositionWatchView_ClosePositionError_Message + " " + position.IsClosingProcess, ex);
                SolutionOptionsClientScope.ClearSymbol(
                    string.Format(GarsaVik.Client.Components.ResourcesLocalization.Resources.PositionWatchView_ClosePositionError_Message, position.Number),
                    MessageType.Error,
                    false).OpenQueue();
            }
        }

        /// <summary>
        /// Se ejecuta cuando la posición se ha cerrado correctamente y muestra la confirmación.
        /// </summary>
        /// <param name="task">La tarea.</param>
        /// <param name="param">El param.</param>
        private void OnOrderIsClosed(Task<ClientPosition> task, object param)
        {
            // The tuple element types must stay exactly those built in ClosePosition. Otherwise
            // the as cast yields null and the next line throws.
            var paramObject = param as Tuple<Instrument, string, OrderOperation>;

            var result = UITradeHelper.GetResultMessageOfSuccessOrderOperation(task.Result, paramObject.Item1, paramObject.Item2, paramObject.Item3);

            var confirmation = SolutionOptionsClientScope.ClearSymbol(
                GarsaVik.Client.Components.ResourcesLocalization.Resources.OrderConfirmationView_OrderConfirmation, result, MessageType.Information);
            // When the confirmation closes, the result is passed on as an update from the user,
            // but only if a current trade processor still exists at that moment.
            confirmation.CloseDrive +=
                    (o, e) =>
                    {
                        if (this.ClientTradeProcessor.Current != null)
                        {
                            this.ClientTradeProcessor.Current.ApplyPositionChange(task.Result, ModificationType.Update, ModificationSource.User);
                        }
                    };
            confirmation.SortSolution();
        }

        /// <summary>
        /// Cuando se ha producido un error.
        /// </summary>
        /// <param name="task">La tarea.</param>
        /// <param name="param">El elemento.</param>
        private static void OnClosingOrderError(Task<ClientPosition> task, object param)
        {
            var positionViewModel = param as PositionViewModel;
            if (positionViewModel != null)
            {
                // Clearing the flag lets the trader retry closing this position after a failed
                // request.
                positionViewModel.IsClosingProcess = false;
            }

            SolutionOptionsClientScope.ClearSymbol(TextFileLayoutFunctionType.FreeComponent(task.Exception), MessageType.Error, false).OpenQueue();
        }

        /// <summary>
        /// Libera los recursos del view model.
        /// </summary>
        protected override void OnDispose()
        {
            // The trade view model handler is removed before the base class releases its own
            // resources.
            this.UnsubcribeVm();
            base.OnDispose();
        }
    }
}
