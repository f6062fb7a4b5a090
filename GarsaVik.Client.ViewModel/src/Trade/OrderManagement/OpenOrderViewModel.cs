/*
 * Builds and sends a new order, either a market order at the live quote or a pending order at a
 * price the user enters. The order type, the selected pending direction and the execution rule
 * drive which validity checks apply, which captions and colours show, and which price CurrentPrice
 * returns. For market orders, the commission is fetched per lot from the trade processor and
 * refreshed on a repeating timer. Lot and quote changes then recompute TotalValue from that
 * commission. OpenOrderCommand validates the connection, price and stops, then hands the request
 * to ClientTradeProcessor through Complete.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Common.UI;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Trade;
using Client.Contracts;
using GarsaVik.Client.Contracts.HistoryTrading;
using GarsaVik.Client.ViewModel.Market;
using NLog;
using GarsaVik.Client.ViewModel.Chart;
using Model.Client;


namespace GarsaVik.Client.ViewModel.Trade.OrderManagement
{
    public sealed class OpenOrderViewModel : ExpirableOrderViewModel
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Command parameter strings: Pending selects the pending path in OpenOrderExecute, Sell
        /// selects the sell rule, and any other value opens a market buy.
        /// </summary>
        public const string BuyParameter = "Buy";
        public const string SellParameter = "Sell";
        public const string PendingParameter = "Pending";

        private ICommand _openOrderCommand;

        private DirectionClient _selectedTypePeding;
        private decimal _comission;
        private decimal _totalValue;
        private bool _isEnabledLot = true;
        private SolidColorBrush _foregroundTypePeding = SellColor;
        /// <summary>
        /// Per-lot commission from the last server request, kept so OnLotChanged can rescale
        /// Comission without asking again.
        /// </summary>
        private decimal _comissionForOneLot;

        /// <summary>
        /// Repeating timer that re-requests the commission while a market order is shown; it is
        /// created by TimerStart and released by TimerStop.
        /// </summary>
        private System.Timers.Timer _comissionRequestTimer;

        public OpenOrderViewModel(InstrumentVm instrumntVm, IUserManager userManager, 
            System.Collections.ObjectModel.ReadOnlyObservableCollection<InstrumentVm> instruments, IClientTradeProcessor clientTradeProcessor, 
            decimal previewLot, IChartManager chartManager, IUserInterface userInterface, 
            PositionTradeFilter tradeFilter, Logger logger, IWindowOrderManagementSettings settings)
            : base(instrumntVm, userManager, instruments, clientTradeProcessor, chartManager, userInterface, logger, settings)
        {
            Title = ResourcesOrderManagement.OpenOrderViewModel_ButtonSendNewOrder_Content;
            // The preview lot goes straight into the field rather than through Lot.
            _lot = previewLot;
            ExecutionRule = ExecutionRule.Sell;

            // Each flag is true only when its bit is set in the filter, so a filter holding
            // neither bit disables both the buy and the sell command.
            IsBuyAllowed = (tradeFilter & PositionTradeFilter.Buy) == PositionTradeFilter.Buy;
            IsSellAllowed = (tradeFilter & PositionTradeFilter.Sell) == PositionTradeFilter.Sell;

            SetAllValid();
            // Runs after SetAllValid so that, for a market order, the first commission request and
            // total are made with the order already marked valid.
            UpdateTradeConditionScope();

            IsEnabledStopLossAndTakeProfit = true;
        }

        public override double CurrentPrice
        {
            get
            {
                // A market order always executes at the live instrument price, so any stored price
                // is ignored; pending orders use the value the user entered.
                if (OrderTypeViewModel.ExecutionRule.IsMarket())
                {
                    return InstrumentPrice;
                }
                return base.CurrentPrice;
            }
            set
            {
                base.CurrentPrice = value;
                OnPropertyChanged("CurrentPrice");
            }
        }

        public bool IsBuyAllowed { get; private set; }

        public bool IsSellAllowed { get; private set; }

        /// <summary>
        /// Комиссия.
        /// </summary>
        public decimal Comission
        {
            get { return _comission; }
            private set
            {
                _comission = value;
                OnPropertyChanged("Comission");
            }
        }

        /// <summary>
        /// Общая стоимость.
        /// </summary>
        public decimal TotalValue
        {
            get { return _totalValue; }
            private set
            {
                _totalValue = value;
                OnPropertyChanged("TotalValue");
            }
        }

        public ICommand OpenOrderCommand
        {
            // Created on first access and then reused, so every binding shares one command
            // instance.
            get { return _openOrderCommand ?? (_openOrderCommand = new TypedCommand<string>(OpenOrderExecute, OpenOrderCanExecute)); }
        }

        public override DirectionClient SelectedTypePeding
        {
            get { return _selectedTypePeding; }
            set
            {
                _selectedTypePeding = value;
                // The rule is updated before the price is re-verified, so VerifyPendingPrice
                // checks against the new buy or sell side.
                ExecutionRule = ReturnExecutionRule(_selectedTypePeding);
                OnPropertyChanged("SelectedTypePeding");
                ForegroundTypePeding = UpdateForeground(_selectedTypePeding);
                VerifyPendingPrice(CurrentPrice);
            }
        }

        /// <summary>
        /// Метка для комиссии, спреда и стоимости
        /// </summary>
        public string LabelCommission
        {
            get
            {
                if (!IsMarket)
                {
                    return ResourcesOrderManagement.OpenOrderView_LabelTypePedingOrder_Content;
                }
                else
                {
                    return ResourcesOrderManagement.OpenOrderView_LabelCommission_Content;
                }
            }
        }
        public string LabelSpread
        {
            get
            {
                if (!IsMarket)
                {
                    return GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.MarketWatchView__GridColumnPrice_Header;
                }
                else
                {
                    return ResourcesOrderManagement.OpenOrderView_LabelSpread_Content;
                }
            }
        }
        public string LabelTotalValue
        {
            get
            {
                if (!IsMarket)
                {
                    return ResourcesOrderManagement.OpenOrderView_LabelEfflux_Content;
                }
                else
                {
                    return ResourcesOrderManagement.OpenOrderView_LabelTotalvalue_Content;
                }
            }
        }

        public SolidColorBrush ForegroundTypePeding
        {
            get { return _foregroundTypePeding; }
            set
            {
                // Skips the notification when the brush is unchanged, which happens on every
                // switch between two types of the same side.
                if (Equals(_foregroundTypePeding, value))
                {
                    return;
                }
                _foregroundTypePeding = value;
                OnPropertyChanged("ForegroundTypePeding");
            }
        }

        /// <summary>
        /// Может ли  текстеовое поле объем быть изменено.
        /// </summary>
        public override bool IsEnabledLot
        {
            get { return _isEnabledLot; }
        }

        public override bool IsOrderCommandEnabled
        {
            get
            {
                // Market orders check stops only when pips mode is on, while pending orders always
                // need valid stops, expiry and price, and must not be in the second-click state.
                if (IsMarket)
                {
                    return IsValidLotSize && IsValidComment &&
                            (!IsStopsInPipsActive || IsValidStops) &&
                           IsNeedToDisable;
                }
                return IsValidLotSize && IsValidStops && IsValidComment &&
                        IsValidExpiresAtDate && IsValidPendingPrice &&
                        !IsSecondClick && IsNeedToDisable;
            }
        }

        public sealed override bool IsStopsInPipsEnabled
        {
            get
            {
                // Stops are enabled for any non-pending order, and for pending orders only while
                // stop loss and take profit are enabled.
                return !OrderTypeViewModel.ExecutionRule.IsPending() || IsEnabledStopLossAndTakeProfit;
            }
        }


        private void InvalidateTotals()
        {
            double askPrice = Instrument.Ask;
            double bidPrice = Instrument.Bid;
            // For a sell the two quotes swap places, so GetProfit receives the ask as its bid
            // argument and the bid as its ask argument; with Ask 1.1052 and Bid 1.1050 a sell
            // passes 1.1052 and 1.1050.
            if (ExecutionRule.IsSell())
            {
                askPrice = Instrument.Bid;
                bidPrice = Instrument.Ask;
            }
            if (!IsIPamm)
            {
                TotalValue = GetProfit(_lot, bidPrice, askPrice) - Comission;
            }
            else
            {
                // IPamm accounts ignore the lot: with spread 2 and commission 3 the total is -5.
                TotalValue = -((decimal)Instrument.Spread + Comission);
            }

            OnPropertyChanged("IsOrderCommandEnabled");
        }

        private bool OpenOrderCanExecute(string param)
        {
            // Only a disallowed buy or sell is refused; Pending and any other parameter can always
            // execute.
            if (param.Equals(BuyParameter) && !IsBuyAllowed)
                return false;

            if (param.Equals(SellParameter) && !IsSellAllowed)
                return false;
            
            return true;
        }

        private void OpenOrderExecute(string param)
        {
            Logger.Trace("Start  open position");
            if (!IsConnectionExists())
                return;

            if (!VerifyCurrentPrice(CurrentPrice))
                return;

            var isPeding = param.Equals(PendingParameter);

            var rule = ExecutionRule.Buy;
            double? sl = null;
            double? tp = null;

            int? slPips = null;
            int? tpPips = null;

            // Pip distances are sent only when they exceed the account freeze level: with
            // FreezeLevel 10, a StopLossPips of 5 is dropped and sent as null.
            if (IsStopsInPipsActive)
            {
                var freezeLevel = ClientTradeProcessor.Current.TradeAccountType.FreezeLevel;
                if (StopLossPips > freezeLevel)
                {
                    slPips = StopLossPips;
                }
                if (TakeProfitPips > freezeLevel)
                {
                    tpPips = TakeProfitPips;
                }
            }
            else
            {
                // An absolute stop of 0 means no stop, so it is sent as null.
                if (StopLoss != 0)
                {
                    sl = StopLoss;
                }
                if (TakeProfit != 0)
                {
                    tp = TakeProfit;
                }
            }

            // Checked after the stops are read but before anything is sent; a true result aborts
            // this execution.
            if (IsOrderButtonDoubleClicked())
            {
                return;
            }
            if (isPeding)
            {
                switch (SelectedTypePeding)
                {
                    case DirectionClient.BuyStop:
                        rule = ExecutionRule.BuyStop;
                        break;
                    case DirectionClient.SellStop:
                        rule = ExecutionRule.SellStop;
                        break;
                    case DirectionClient.BuyLimit:
                        rule = ExecutionRule.BuyLimit;
                        break;
                    case DirectionClient.SellLimit:
                        rule = ExecutionRule.SellLimit;
                        break;
                    // Any other direction keeps the initial Buy rule.
                    default:
                        break;
                }
                DateTime? expiresAt = null;
                // SpecifyKind marks the chosen date as UTC without shifting its clock value.
                if (IsExpiresAtHasValue)
                    expiresAt = DateTime.SpecifyKind(ExpiresAtDate, DateTimeKind.Utc);

                Logger.Info(String.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6} {7} Stop loss in pips: {8} Take profit in pips: {9}",
                        ResourcesOrderManagement.OpenOrderViewModel_LoggerMessagePendingPositionOpenForTool + Instrument.Symbol,
                        ResourcesOrderManagement.OpenOrderViewModel_AtPrice + CurrentPrice, 
                        ResourcesOrderManagement.OpenOrderViewModel_Type + SelectedTypePeding,
                        ResourcesOrderManagement.OpenOrderViewModel_Lots + _lot.ToString(LotFormat), 
                        Resources.PositionWatchView_GridCilumnStopLossCaption_Header + sl, 
                        Resources.PositionWatchView_ColumnTakeProfit_Header + tp,
                        Resources.PositionWatchView_GridColumnComment_Header, Comment, slPips, tpPips));

                Complete(() => ClientTradeProcessor.Current.OpenPendingPosition(Instrument.Id, rule, _lot, 
                                CurrentPrice, _deviation, expiresAt, sl, tp, Comment, slPips, tpPips),
                                OrderOperation.PendingOpen);
            }
            else
            {
                if (param.Equals(SellParameter))
                {
                    rule = ExecutionRule.Sell;
                }
                // Placeholder {5} comes second, so the order type is logged right after the
                // symbol.
                Logger.Info(String.Format("{0}, {5}, {1}, {2}, {3}, {4}",
                     ResourcesOrderManagement.OpenOrderViewModel_LoggerMessagePositionOpenForTool + Instrument.Symbol,
                     ResourcesOrderManagement.OpenOrderViewModel_Lots + _lot.ToString(LotFormat),
                     ResourcesOrderManagement.OpenOrderViewModel_AtPrice + CurrentPrice,
                     ResourcesOrderManagement.OpenOrderViewModel_Deviation + _deviation,
                     Resources.PositionWatchView_GridColumnComment_Header + Comment,
                     ResourcesOrderManagement.OpenOrderViewModel_Type + rule));

                // The chosen side is stored before sending so later total and stop checks use it.
                ExecutionRule = rule;
                Complete(() => ClientTradeProcessor.Current.OpenMarketPosition(Instrument.Id, rule, _lot, 
                                CurrentPrice, _deviation, sl, tp, Comment, slPips, tpPips),
                                OrderOperation.Open);
            }
        }

        public void SetExecutionRule(DirectionClient executionRule, double priceUnderMouse)
        {
            // The price is assigned last so that any reset of CurrentPrice made while switching
            // the order type and pending direction cannot overwrite the price under the mouse.
            OrderTypeViewModel = OrderTypes[1];
            SelectedTypePeding = executionRule;
            CurrentPrice = priceUnderMouse;
        }

        private static SolidColorBrush UpdateForeground(DirectionClient selectedTypePeding)
        {
            switch (selectedTypePeding)
            {
                case DirectionClient.BuyStop:
                case DirectionClient.BuyLimit:
                    return BuyColor;
                default:
                    return SellColor;
            }
        }

        private void UpdateTradeConditionScope()
        {
            if (IsMarket)
            {
                // GetComission returns at its first await, so InvalidateTotals can still use the
                // previous commission for non-IPamm accounts; later lot or quote changes recompute
                // the total.
                GetComission();
                InvalidateTotals();
                TimerStart();
            }
        }


        /// <summary>
        /// Sets Comission without recomputing TotalValue.
        /// </summary>
        private async void GetComission()
        {
            if (ClientTradeProcessor != null && !ClientTradeProcessor.Current.IsNone() && Instrument != null)
            {
                if (IsIPamm)
                {
                    // IPamm commission comes from the cached trade conditions for the instrument
                    // and is not scaled by the lot.
                    Comission = ClientTradeProcessor.Current.TradeConditionsByInstrument[Instrument.Id].Comission;
                }
                else
                {
                    try
                    {
                        var instrument = Instrument.Symbol;
                        _comissionForOneLot = await ClientTradeProcessor.Current.GetCommissionForOneLot(Instrument.Id);
                        _logger.Trace("GetComission for instrumment " + instrument + " " + _comissionForOneLot);
                        // The per-lot value is cached and then scaled: 2.5 per lot at 0.4 lots
                        // gives 1.0.
                        Comission = _comissionForOneLot * Lot;
                    }
                    catch (ServerException e)
                    {
                        _logger.Error(e);
                        Comission = 0;
                    }
                    catch (NullReferenceException e)
                    {
                        _logger.Error(e);
                        Comission = 0;
                    }
                }
            }
            else
            {
                // Without a processor, an active account or an instrument, the commission shows as
                // zero.
                Comission = 0;
            }
        }
        private void OnComissionTimeEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            GetComission();
        }

        private static ExecutionRule ReturnExecutionRule(DirectionClient directionClient)
        {
            switch (directionClient)
            {
                case DirectionClient.BuyStop:
                case DirectionClient.BuyLimit:
                    return ExecutionRule.Buy;
                default:
                    return ExecutionRule.Sell;
            }
        }

        protected override void OnOrderTypeViewModelChanged()
        {
            base.OnOrderTypeViewModelChanged();
            OnPropertyChanged("LabelPrice");
            OnPropertyChanged("LabelCommission");
            OnPropertyChanged("LabelSpread");
            OnPropertyChanged("LabelTotalValue");
            IsEnabledStopLossAndTakeProfit = true;
            if (IsMarket)
            {
                ExecutionRule = ExecutionRule.Sell;
                HideErrorBorders();
            }
            else
            {
                // Stops entered earlier are re-checked against the side implied by the selected
                // pending direction, and the pending price is cleared so the user must enter one.
                ExecutionRule = ReturnExecutionRule(SelectedTypePeding);
                if (StopLoss != 0)
                {
                    VerifyStopLoss(StopLoss, ExecutionRule);
                }
                if (TakeProfit != 0)
                {
                    VerifyTakeProfit(TakeProfit, ExecutionRule);
                }

                if (!IsMarket)
                {
                    CurrentPrice = 0;
                }
                VerifyPendingPrice(CurrentPrice);
            }
        }

        /// <summary>
        /// Rescales the commission from the cached per-lot value without asking the server. An IPamm
        /// account's commission does not depend on the lot, so it stays as fetched.
        /// </summary>
        protected override void OnLotChanged()
        {
            if (!IsIPamm)
            {
                Comission = _comissionForOneLot * _lot;
            }
            InvalidateTotals();
        }

        protected override void AskChanged()
        {
            base.AskChanged();
            OnAskBidPriceChanged();
        }

        protected override void BidChanged()
        {
            base.BidChanged();
            OnAskBidPriceChanged();
        }

        private void OnAskBidPriceChanged()
        {
            // Market totals track the quote; a pending price is re-verified because whether it is
            // valid depends on the current bid or ask.
            if (IsMarket)
            {
                InvalidateTotals();
            }
            else
            {
                VerifyPendingPrice(CurrentPrice);
            }
        }

        protected override void OnChangedInstrument()
        {
            base.OnChangedInstrument();
            // Stop prices belonging to the previous instrument are cleared, and so is a pending
            // price, before the commission and timer are refreshed for the new instrument.
            if (StopLoss != 0)
            {
                StopLoss = 0;
            }
            if (TakeProfit != 0)
            {
                TakeProfit = 0;
            }
            if (!IsMarket)
            {
                CurrentPrice = 0;
            }
            UpdateTradeConditionScope();
        }

        protected override bool IsOrderButtonDoubleClicked(bool needToEnabled = false)
        {
            // With the default argument this locks the lot field, and IsProDatePickerEnabled is
            // re-raised so its binding re-reads the new state.
            _isEnabledLot = needToEnabled;
            var state = base.IsOrderButtonDoubleClicked(needToEnabled);
            OnPropertyChanged("IsProDatePickerEnabled");
            return state;
        }

        private void TimerStop()
        {
            if (_comissionRequestTimer != null)
            {
                _comissionRequestTimer.Elapsed -= OnComissionTimeEvent;
                _comissionRequestTimer.Dispose();
                _comissionRequestTimer = null;
                _logger.Info("Timer disposed!");
            }
        }

        private void TimerStart()
        {
            // Stopping first ensures only one timer exists, and its handler is unsubscribed before
            // disposal.
            TimerStop();
            _comissionRequestTimer = new System.Timers.Timer();
            _comissionRequestTimer.Elapsed += OnComissionTimeEvent;
            // 120000 ms, so with AutoReset the commission is re-requested every two minutes;
            // Elapsed is raised on a thread-pool thread.
            _comissionRequestTimer.Interval = 120000;
            _comissionRequestTimer.AutoReset = true;
            _comissionRequestTimer.Start();
        }

        public static bool OnOpenPendingOrder_CanExecute(DirectionClient typePeding, InstrumentVm instrument, double pendingPrice)
        {
            var executionRule = ReturnExecutionRule(typePeding);
            // Buy types are compared with the ask and sell types with the bid.
            var sign = executionRule.IsBuy() ? 1 : (-1);
            var currentPrice = instrument.Model.Ask;
            if (sign == (-1))
            {
                currentPrice = instrument.Model.Bid;
            }

            // SellStop and BuyLimit must lie strictly below the quote, and BuyStop and SellLimit
            // strictly above: with Ask 1.1050, a BuyLimit at 1.1040 passes, while one at 1.1050
            // fails.
            if (typePeding == DirectionClient.SellStop || typePeding == DirectionClient.BuyLimit)
            {
                if (pendingPrice >= currentPrice.Price)
                    return false;
            }
            else if (pendingPrice <= currentPrice.Price)
                return false;

            return true;
        }

        protected override void OnDispose()
        {
            // Releases the commission timer so it stops requesting after the view model is
            // disposed.
            TimerStop();
            base.OnDispose();
        }
    }
}
