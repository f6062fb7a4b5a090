/*
 * A dialog view model for an open position that works in one of two modes: closing all or part of
 * the position's lots, or changing its stop loss, take profit and comment. Picking an item from
 * ModificationTypes moves between the modes. The pick sets the title, switches which inputs are
 * enabled, reruns the checks and raises property changes for the visibility and command-enabled
 * bindings. Ask and bid updates recalculate TotalByLot in close mode and recheck stop loss and
 * take profit in modify mode. Both commands check the connection and the double-click guard first,
 * then send the request to ClientTradeProcessor.Current inside Complete.
 */
namespace GarsaVik.Client.ViewModel.Trade.OrderManagement
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    using global::Common.UI;
    using IWindowOrderManagementSettings = global::Client.Contracts.IWindowOrderManagementSettings;

    using Contracts;

    using Chart;

    using Market;

    using Model;
    using Model.Chart;
    using Model.Trade;

    using NLog;

    using ProgramSettings;

    using ResourcesLocalization;

    using Trade;


    public sealed class CloseOrderViewModel : BaseOrderViewModel
    {
        #region Fields

        /// <summary>
        /// Both commands are created on first read and then cached, so the bindings always get the
        /// same instance.
        /// </summary>
        private ICommand _closeCommand;
        private ICommand _modCommand;
        /// <summary>
        /// Built by SetOrderTypes with Close first and Modify second, and replaced each time the
        /// position changes.
        /// </summary>
        private ReadOnlyObservableCollection<ModificationTypeViewModel> _modificationTypes;
        private ModificationTypeViewModel _selectedModificationType;
        private decimal _total;
        /// <summary>
        /// Kept so that OnCloseOrder can set IsClosingProcess on it while a full close is running,
        /// and IsOrderCommandEnabled can read that flag.
        /// </summary>
        private readonly ActivePositionViewModel _positionVM;

        #endregion

        #region Constructors

        /// <summary>
        /// A null position throws ArgumentNullException. Otherwise the execution rule is copied
        /// from the position view model before the model is assigned to Position.
        /// </summary>
        public CloseOrderViewModel(
                                   ActivePositionViewModel position,
                                   IUserProcessingContext userManager,
                                   InstrumentVm instrumentVm,
                                   ReadOnlyObservableCollection<InstrumentVm> instruments,
                                   ClientTradeProcessor clientTradeProcessor,
                                   IChartManager chartManager,
                                   UIServices userInterface,
                                   Logger logger,
                                   IWindowOrderManagementSettings settings)
        : base(instrumentVm, userManager, instruments, clientTradeProcessor, chartManager, userInterface, logger, settings)
        {
            if (position == null)
            {
                throw new ArgumentNullException("position");
            }
            ExecutionRule = position.ExecutionRule;

            _positionVM = position;
            Position = position.Model;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Joins the close caption, the position number, its execution rule, the current lot in
        /// LotFormat and the instrument symbol. OnLotChanged raises its change notification.
        /// </summary>
        public string ButtonCloseInfo { get { return string.Format("{0} #{1} {2} {3} {4}", ResourcesOrderManagement.CloseOrderViewModel_ButtonClose_Content, Position.Number, Position.ExecutionRule, Lot.ToString(LotFormat), Instrument.Symbol); } }
        
        public override double CurrentPrice
        {
            // Always the live InstrumentPrice. Setting it throws, so bindings to it must be
            // one-way.
            get { return InstrumentPrice; }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Recomputed on every read from the account's MinLot and StepLotChange together with the
        /// current _lot.
        /// </summary>
        public override ReadOnlyCollection<decimal> LotsList { get { return Trade.OrderManagement.Helpers.UITradeHelper.GetLotList(
            ClientTradeProcessor.Current.TradeAccountType.MinLot, _lot, ClientTradeProcessor.Current.TradeAccountType.StepLotChange); } }
        
        public decimal TotalByLot
        {
            get { return _total; }
            set
            {
                _total = value;
                OnPropertyChanged("TotalByLot");
            }
        }

        public override bool IsEnabledSymbolAndTypeOrder { get { return false; } }

        public ICommand CloseOrderCommand { get { return _closeCommand ?? (_closeCommand = new DelegateCommand(OnCloseOrder)); } }

        public override bool IsEnabledStopLossAndTakeProfit { get; set; }

        public override bool IsEnabledDeviation { get { return false; } }

        /// <summary>
        /// The comment can only be edited in modify mode, and only until the order button has been
        /// pressed.
        /// </summary>
        public override bool IsEnabledComment { get { return OrderButtonWasClicked == false && IsCloseView == false; } }

        public override bool IsEnabledLot { get; set; }

        /// <summary>
        /// On top of the base size check, this rejects any lot that would leave a remainder on the
        /// position smaller than MinLot or StepLotChange, or that is itself below StepLotChange.
        /// Each failed check overwrites LotVolumeToolTip, so the last one wins. When accountType is
        /// null, the incoming flag is returned unchanged.
        /// </summary>
        protected override bool VerifyMinLot(SymbolInfoType accountType, decimal lot, bool isValidLotSize)
        {
            if (accountType != null)
            {
                if (isValidLotSize)
                {
                    // Example: Position.Lots 1.0 with lot 0.95 and MinLot 0.1 leaves 0.05, which
                    // fails here. MinLot is not above 0.95, so the tooltip suggests 0.1. If MinLot
                    // were larger than the lot, it would suggest the full position size instead.
                    decimal lostLot = Position.Lots - lot;
                    if (lostLot > 0 && lostLot < accountType.MinLot)
                    { // остаток объёма меньше минимального размера лота
                        var lots = accountType.MinLot > lot ? Position.Lots : accountType.MinLot;
                        LotVolumeToolTip = ResourcesOrderManagement.BaseOperationOrderViewModel_LotLessAllowableMinStep + " " + string.Format("{0:" + LotFormat + "}", lots);
                        isValidLotSize = false;
                    }
                    if (lot < accountType.StepLotChange)
                    {// объём лота меньше минимального шага торговой операции
                        LotVolumeToolTip = ResourcesOrderManagement.BaseOperationOrderViewModel_LotLessTradeConditionStepLotChange + " " + string.Format("{0:" + LotFormat + "}", accountType.StepLotChange);
                        isValidLotSize = false;
                    }
                    if (lostLot > 0 && lostLot < accountType.StepLotChange)
                    { // остаток объёма меньше минимального шага торговой операции
                        // This message is set only if no earlier check has already failed, so it
                        // cannot replace their tooltip.
                        if (isValidLotSize)
                        {
                            LotVolumeToolTip = ResourcesOrderManagement.BaseOperationOrderViewModel_LotLessAllowableMinStep + " " + string.Format("{0:" + LotFormat + "}", Position.Lots);
                            isValidLotSize = false;
                        }
                    }

                    // For an IPamm account, any failure replaces the tooltip with a message built
                    // from MaxLot.
                    if (IsIPamm && !isValidLotSize)
                    {
                        LotVolumeToolTip = string.Format(CultureInfo.CurrentCulture.Parent, ResourcesOrderManagement.BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip, accountType.MaxLot);
                    }
                }
            }

            return isValidLotSize;
        }

        /// <summary>
        /// True only when a type is selected and it is Close. With no selection, the model is
        /// treated as being in modify mode.
        /// </summary>
        private bool IsCloseView { get { return ModificationTypeViewModel != null && ModificationTypeViewModel.ModifyType == ModifyType.Close; } }
        
        public Visibility IsModificationVisibility
        {
            get
            {
                if (IsCloseView)
                {
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
        }

        public Visibility IsCloseVisibility
        {
            get
            {
                if (IsCloseView == false)
                {
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// In close mode the button also stays disabled while a full close is in progress. In
        /// modify mode it is enabled only if the stop loss or take profit differs from the position
        /// by more than double.Epsilon, or the comment was changed. Unset values on the position
        /// count as 0.
        /// </summary>
        public override bool IsOrderCommandEnabled
        {
            get
            {
                if (IsCloseView)
                {
                    return IsValidLotSize && IsValidComment &&
                        IsNeedToDisable && _positionVM.IsClosingProcess == false;
                }
                if (IsValidStopLoss && IsValidTakeProfit && IsValidComment)
                {
                    if (Math.Abs(Position.StopLoss.GetValueOrDefault() - StopLoss) > double.Epsilon ||
                        Math.Abs(Position.TakeProfit.GetValueOrDefault() - TakeProfit) > double.Epsilon ||
                        WasCommentChanged)
                    {
                        return IsNeedToDisable;
                    }
                }
                return false;
            }
        }

        public ReadOnlyObservableCollection<ModificationTypeViewModel> ModificationTypes { get { return _modificationTypes; } }
        
        public ModificationTypeViewModel ModificationTypeViewModel
        {
            get { return _selectedModificationType; }
            set
            {
                // Null and the already selected instance are ignored, so no notifications are
                // raised and no checks run again.
                if (value == null)
                { return; }

                if (ReferenceEquals(_selectedModificationType, value))
                {
                    return;
                }

                _selectedModificationType = value;
                // Notifications go out first. The enabled flags and checks that follow rely on
                // IsCloseView, which already reflects the new value here.
                OnModifyTypeViewModelChanged();
                if (IsCloseView == false)
                {
                    SetTitle(ResourcesOrderManagement.CloseOrderViewModel_ButtonModOrder_Content, Position.Number);
                    SetBindingProperties(isEnabledLot: false, isEnabledStopLossAndTakeProfit: true);
                    HideErrorBorders();
                    // A zero stop loss or take profit means none is set, so it is not checked.
                    if (StopLoss != 0)
                    {
                        VerifyStopLoss((double?)StopLoss, ExecutionRule);
                    }
                    if (TakeProfit != 0)
                    {
                        VerifyTakeProfit((double?)TakeProfit, ExecutionRule);
                    }
                }
                else
                {
                    SetTitle(ResourcesOrderManagement.CloseOrderViewModel_ButtonCloseOrder_Content, Position.Number);
                    SetBindingProperties(isEnabledLot: true, isEnabledStopLossAndTakeProfit: false);
                    // The lot is checked before the borders are hidden. HideErrorBorders in close
                    // mode runs the base behaviour.
                    VerifyLotSize(_lot);
                    HideErrorBorders();
                }
            }
        }

        public SolidColorBrush ForegroundTypePeding
        {
            // Throws when there is no position. Any rule other than a buy rule gets the sell
            // colour.
            get { if (Position == null)
            { throw new NotImplementedException(); }
                return !Position.ExecutionRule.IsBuy() ? SellColor : BuyColor;
            }
        }

        public ICommand ModificationOrderCommand { get { return _modCommand ?? (_modCommand = new TypedCommand<string>(OnModOrder)); } }

        #endregion

        #region Methods

        private void OnCloseOrder()
        {
            // Returns without any message when there is no connection or when the click counts as
            // a double click. IsOrderButtonDoubleClicked also disables the lot input.
            if (IsConnectionExists() == false)
            {
                return;
            }

            if (IsOrderButtonDoubleClicked() == true)
            {
                return;
            }
            Logger.Info(string.Format("{0}, {1}, {2}", ResourcesOrderManagement.CloseOrderViewModel_LoggerMessagePositionClosed + Position.Number,
            ResourcesOrderManagement.OpenOrderViewModel_Lots + _lot.ToString(LotFormat), ResourcesLocalization.Resources.PositionWatchView_GridColumnComment_Header + Comment));
            // The price is read once before the request, so the lambda passed to Complete uses
            // this value and not a later tick.
            var price = InstrumentPrice;
            // Only a close of the full volume marks the position view model as closing. A partial
            // close leaves the flag untouched.
            bool fromPosViewModel = _lot == Position.Lots;
            try
            {
                if (fromPosViewModel)
                {
                    _positionVM.IsClosingProcess = true;
                }
                // NetTradeProcessor takes a CloseMarketPosition overload with two extra arguments.
                if (ClientTradeProcessor is NetTradeProcessor)
                {
                    Complete(() => ClientTradeProcessor.Current.CloseMarketPosition(Position.Id, _lot,
                        price, _deviation, GetRightComment(), Guid.Empty, null), OrderOperation.Closed);
                }
                else
                {
                    Complete(() => ClientTradeProcessor.Current.CloseMarketPosition(Position.Id, _lot, price, _deviation, GetRightComment()), OrderOperation.Closed);
                }
            }
            catch (NullReferenceException e)
            {
                Logger.ErrorException(string.Format("Closeing position #{0} cann't closed because already closed.", Position.Number), e);
                IsCompleted = true;
            }
            finally
            {
                // Runs even after a failure, so the closing flag is cleared and the button state
                // is read again.
                if (fromPosViewModel)
                {
                    _positionVM.IsClosingProcess = false;
                    OnPropertyChanged("IsOrderCommandEnabled");
                }
            }
        }

        private void OnModOrder(string param)
        {
            if (IsConnectionExists() == false)
            {
                return;
            }

            if (IsOrderButtonDoubleClicked() == true)
            {
                return;
            }

            // Any parameter other than "Mod" throws NotImplementedException. So does a null
            // Instrument, while a null param throws from the Equals call.
            if (param.Equals("Mod") == true && Instrument != null)
            {
                var price = CurrentPrice;
                if (VerifyCurrentPrice(price) == false)
                {
                    return;
                }

                double? sl = StopLoss;
                // A zero stop loss or take profit is sent as null, meaning the level is removed.
                if (sl == 0)
                {
                    sl = null;
                }
                double? tp = TakeProfit;
                if (tp == 0)
                {
                    tp = null;
                }
                // Nothing is sent when stop loss and take profit are within double.Epsilon of the
                // position's values and the comment matches exactly.
                if (!(Math.Abs(Position.StopLoss.GetValueOrDefault() - StopLoss) > double.Epsilon) &&
                    !(Math.Abs(Position.TakeProfit.GetValueOrDefault() - TakeProfit) > double.Epsilon) &&
                    Position.Comment == Comment)
                {
                    return;
                }
                Logger.Info(string.Format("{0}, {1}, {2}, {3}", ResourcesOrderManagement.CloseOrderViewModel_LoggerMessagePositionChanged + Position.Number, ResourcesLocalization.Resources.PositionWatchView_GridCilumnStopLossCaption_Header + sl,
                    ResourcesLocalization.Resources.PositionWatchView_ColumnTakeProfit_Header + tp, ResourcesLocalization.Resources.PositionWatchView_GridColumnComment_Header + Comment));
                try
                {
                    // Both branches send the same values. They differ only in the two trailing
                    // arguments: the NetTradeProcessor call passes Guid.Empty where the other
                    // passes null.
                    if (ClientTradeProcessor is NetTradeProcessor)
                    {
                        Complete(() => ClientTradeProcessor.Current.ModifyMarketPosition(Position.Id, sl, tp, AddStrategyName(Comment), Guid.Empty, null), OrderOperation.Modify);
                    }
                    else
                    {
                        Complete(() => ClientTradeProcessor.Current.ModifyMarketPosition(Position.Id, sl, tp, AddStrategyName(Comment), null, null), OrderOperation.Modify);
                    }
                }
                catch (NullReferenceException e)
                {
                    Logger.ErrorException(string.Format("Modified  position #{0} cann't modify because already closed.", Position.Number), e);
                    IsCompleted = true;
                }
            }
            else
            {
                throw new NotImplementedException();
            }
        }
       

        private decimal GetTotalByLot()
        {
            // A position with zero lots shows 0, and the proportional MultiplyDivideRoundUp calls below are
            // skipped.
            if (Position.Lots == 0)
            {
                return 0;
            }

            // IPamm accounts show the pip difference between the current price and the open price,
            // minus the commission, whatever lot is chosen.
            if (IsIPamm)
            {
                return (decimal)GetPips(CurrentPrice, Position.OpenPrice) - Position.Comission;
            }

            var lot = Lot;
            var profit = GetProfit(lot, CurrentPrice, Position.OpenPrice);
            // The position's commission and overnight are rescaled for the chosen lot with
            // MultiplyDivideRoundUp. EstimateProceeds then combines them with the profit for that
            // lot.
            var comission = ((Position.Comission).MultiplyDivideRoundUp(Position.Lots, lot) );
            var overnight = (Position.OverNight.MultiplyDivideRoundUp(Position.Lots, lot));
            return profit.EstimateProceeds(comission, overnight);
        }

        /// <summary>
        /// The flags are set directly, so the change notifications are raised by hand.
        /// </summary>
        private void SetBindingProperties(bool isEnabledLot, bool isEnabledStopLossAndTakeProfit)
        {
            IsEnabledLot = isEnabledLot;
            IsEnabledStopLossAndTakeProfit = isEnabledStopLossAndTakeProfit;
            OnPropertyChanged("IsEnabledLot");
            OnPropertyChanged("IsEnabledStopLossAndTakeProfit");
        }

        private void SetTitle(string typeOfModification, int positionNumber)
        {
            Title = typeOfModification + " № " + positionNumber;
        }

        private void OnModifyTypeViewModelChanged()
        {
            VerifyCommentLength(Comment);
            OnPropertyChanged("TooltipForDisabledComment");
            OnPropertyChanged("IsModificationVisibility");
            OnPropertyChanged("IsCloseVisibility");
            OnPropertyChanged("IsOrderCommandEnabled");
            OnPropertyChanged("IsEnabledComment");
        }

        /// <summary>
        /// The selection is set on the field, not through the ModificationTypeViewModel setter, so
        /// the model starts in close mode without raising notifications or running checks.
        /// </summary>
        private void SetOrderTypes()
        {
           IsEnabledLot = true;
           IsEnabledStopLossAndTakeProfit = false;
           _modificationTypes = new ReadOnlyObservableCollection<ModificationTypeViewModel>(new ObservableCollection<ModificationTypeViewModel>(new List<ModificationTypeViewModel>()
                                    {
                                            new ModificationTypeViewModel(ModifyType.Close, ResourcesOrderManagement.CloseOrderViewModel_ButtonCloseOrder_Content),
                                            new ModificationTypeViewModel(ModifyType.Modify, ResourcesOrderManagement.CloseOrderViewModel_ButtonModOrder_Content)
                                    }));
           _selectedModificationType = _modificationTypes[0];
        }

        /// <summary>
        /// Only the side that matters for the position reacts: ask changes for a sell position and
        /// bid changes for a buy. The base handling runs only in close mode.
        /// </summary>
        protected override void AskChanged()
        {
            if (ExecutionRule.IsSell())
            {
                OnAskBidChanged();
            }
            if (IsCloseView)
            {
                base.AskChanged();
            }
        }

        protected override void BidChanged()
        {
            if (ExecutionRule.IsBuy())
            {
                OnAskBidChanged();
            }
            if (IsCloseView)
            {
                base.BidChanged();
            }
        }

        /// <summary>
        /// Marks the comment invalid so that IsOrderCommandEnabled turns false, then refreshes the
        /// border and the tooltip.
        /// </summary>
        protected override void ShowTooltipForDisabledComment()
        {
            IsValidComment = false;
            OnPropertyChanged("CommentErrorBorder");
            OnPropertyChanged("TooltipForDisabledComment");
        }

        private void OnAskBidChanged()
        {
            // In modify mode only the stop loss and take profit that are set are checked again. In
            // close mode only the total is refreshed.
            if (IsCloseView == false)
            {
                if (StopLoss != 0)
                {
                    VerifyStopLoss((double?)StopLoss, ExecutionRule);
                }
                if (TakeProfit != 0)
                {
                    VerifyTakeProfit((double?)TakeProfit, ExecutionRule);
                }
            }
            else
            {
                TotalByLot = GetTotalByLot();
            }
        }

        /// <summary>
        /// When GetStateOrder reports a pending execution rule that differs from the position's own
        /// rule, the comment is prefixed with it, e.g. "[BuyLimit] text". Otherwise the comment is
        /// only passed through AddStrategyName.
        /// </summary>
        private string GetRightComment()
        {
            if (Position != null)
            {
                var stateOrder = Position.GetStateOrder();
                if (Position.ExecutionRule != stateOrder.ExecutionRule)
                {
                    var pendingRuleText = stateOrder.ExecutionRule.IsPending()
                                                  ? stateOrder.ExecutionRule.ToString()
                                                  : null;
                    // When there is no pending rule text, the prefix argument is null, which
                    // string.Format writes as empty, so only the comment remains.
                    return string.Format(
                                         "{0}{1}",
                                         (string.IsNullOrEmpty(pendingRuleText))
                                             ? null
                                             : string.Format("[{0}] ", pendingRuleText),
                                         AddStrategyName(Comment));
                }
            }

            return AddStrategyName(Comment);
        }

        protected override void HideErrorBorders()
        {
            if (IsCloseView)
            {
                base.HideErrorBorders();
            }
            else
            {
                // In modify mode IsValidLotSize is briefly set to true and LotVolumeErrorBorder is
                // raised, so the binding hides the lot border. The real value is then restored
                // without a notification, so the validity is kept but not shown.
                var isValidLotSize = IsValidLotSize;
                IsValidLotSize = true;
                OnPropertyChanged("LotVolumeErrorBorder");
                IsValidLotSize = isValidLotSize;
            }
        }

        /// <summary>
        /// A lot change updates the button caption and the estimated total.
        /// </summary>
        protected override void OnLotChanged()
        {
            OnPropertyChanged("ButtonCloseInfo");
            TotalByLot = GetTotalByLot();
        }

        /// <summary>
        /// A new position resets the title, rebuilds the mode list back to Close, and clears
        /// validation before the base runs its handling.
        /// </summary>
        protected override void OnPositionChanged()
        {
            Title = ResourcesOrderManagement.CloseOrderViewModel_ButtonCloseOrder_Content + " № " + Position.Number;
            SetOrderTypes();
            SetAllValid();
            base.OnPositionChanged();
        }

        /// <summary>
        /// Unlike OnAskBidChanged, this checks stop loss and take profit even when they are zero,
        /// in either mode.
        /// </summary>
        protected override void OnChangedInstrument()
        {
            base.OnChangedInstrument();
            TotalByLot = GetTotalByLot();
            VerifyStopLoss((double?)StopLoss, ExecutionRule);
            VerifyTakeProfit((double?)TakeProfit, ExecutionRule);
        }

        protected override bool IsOrderButtonDoubleClicked(bool needToEnabled = false)
        {
            // Each call, even one that is not a double click, sets the lot input's enabled state
            // to needToEnabled. With the default, that disables it.
            IsEnabledLot = needToEnabled;
            return base.IsOrderButtonDoubleClicked(needToEnabled);
        }

        #endregion
    }
}
