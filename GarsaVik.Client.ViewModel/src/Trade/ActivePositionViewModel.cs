/*
 * Keeps a live open position or pending order in step with market and position events. The
 * constructor subscribes to updates for the position's account, to totals for the position and to
 * quotes for its instrument. Each quote picks the ask or bid as CurrentPrice according to the
 * execution rule and then runs the update callback. Position updates re-raise the changeable
 * fields, or end the subscriptions once the position is closed with no lots or becomes a pending
 * order. GetAsFrozen builds a detached copy through a private constructor that subscribes to
 * nothing.
 */
using System;
using System.Linq.Expressions;
using GarsaVik.Client.LayoutControls.ComponentModel;
using GarsaVik.Client.LayoutControls.Controls.EndlessCanvas;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Model;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Mediation.Common.Market;
using GarsaVik.Model.Client.ProgramSettings.DomainSettings;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;

namespace GarsaVik.Client.ViewModel.Trade {
    public sealed class ActivePositionViewModel : PositionViewModel {
        /// <summary>
        /// Callback run after each current-price recalculation; it is null in frozen copies, which
        /// never recalculate.
        /// </summary>
        private readonly Action _updateAcion;
        private int _trailingStop;

        internal ActivePositionViewModel(Guid instrumentId, ClientPosition model, int lotScale, string lotFormat, IDomainEventManager domainEventManager, Action updateAcion, InstrumentsVm instrumentsVm)
            : base(instrumentId, model, lotScale, lotFormat, domainEventManager, instrumentsVm) {
            _updateAcion = updateAcion;
            
            var origin = model.GetOrigin();
            
            // When the rule differs from the origin's and the origin was pending, the origin
            // rule's text is kept as an extra comment, which Comment shows as a bracketed prefix.
            if (model.ExecutionRule != origin.ExecutionRule) 
                _additionalComment = origin.ExecutionRule.IsPending() ? origin.ExecutionRule.ToString() : null;

            RegisterEvents();

            // If the instrument is not known yet, the price is computed once instruments are
            // added; that handler then unsubscribes itself.
            if (InstrumentVm == null) {
                DomainEventManager.Subscribe<InstrumentsAddedEvent>(OnInstrumentsAdded);
            }
            else UpdateCurrentPrice();
        }

        /// <summary>
        /// Used by GetAsFrozen: no event manager, no subscriptions, and a price fixed when the copy
        /// is made.
        /// </summary>
        private ActivePositionViewModel(Guid instrumentId, ClientPosition model, int lotScale, string lotFormat, InstrumentsVm instrumentsVm, double currentPrice)
            : base(instrumentId, model, lotScale, lotFormat, null, instrumentsVm) {
            CurrentPrice = currentPrice;
        }

        public int TrailingStop {
            get { return _trailingStop; }
            set {
                _trailingStop = value;
                OnPropertyChanged("TrailingStop");
            }
        }

        private void RegisterEvents() {
            // Position updates are subscribed per account, so the handler also receives other
            // positions' events and filters by Id; totals and quotes are subscribed per position
            // and per instrument.
            DomainEventManager.Subscribe<PositionUpdatedEvent>(Model.AccountId, OnPositionUpdatedEvent);
            DomainEventManager.Subscribe<PositionUpdateTotalsEvent>(Model.Id, OnPositionUpdateTotalsEvent);
            DomainEventManager.Subscribe<global::Model.Client.QuoteChangedEvent<Instrument>>(InstrumentId, OnQuoteOccurred);
        }

        private void OnQuoteOccurred(global::Model.Client.QuoteChangedEvent<Instrument> obj) {
            if (Model == null) return;
            UpdateCurrentPrice();
        }

        private void UnregisterEvents() {
            DomainEventManager.Unsubscribe<PositionUpdatedEvent>(OnPositionUpdatedEvent);
            DomainEventManager.Unsubscribe<PositionUpdateTotalsEvent>(OnPositionUpdateTotalsEvent);
            DomainEventManager.Unsubscribe<global::Model.Client.QuoteChangedEvent<Instrument>>(OnQuoteOccurred);
            DomainEventManager.Unsubscribe<InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        private void OnInstrumentsAdded(InstrumentsAddedEvent obj) {
            UpdateCurrentPrice();
            DomainEventManager.Unsubscribe<InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        private void OnPositionUpdatedEvent(PositionUpdatedEvent e) {
            if (Model == null) return;

            if (e.Position.Id == Model.Id) {
                // && binds tighter than ||, so this reads as closed with zero lots, or turned into
                // a pending order; either way the view model stops listening but is not disposed.
                if (e.Type == ModificationType.Close && Math.Abs(e.Position.Lots) == 0 || e.Type == ModificationType.PendingOrder) {
                    UnregisterEvents();
                    return;
                }
                InvalidateChangeableFields();
            }
        }

        private void OnPositionUpdateTotalsEvent(PositionUpdateTotalsEvent e) {
            InvalidateTotals();
        }

        private void InvalidateTotals() {
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.IsValid));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.Pips));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.Profit));
        }

        /// <summary>
        /// Sell market and buy pending positions take the ask; buy market and sell pending take the
        /// bid. Any other rule leaves the price unchanged and skips the callback. The callback runs
        /// even when the price is equal, while the base setter ignores equal values.
        /// </summary>
        private void UpdateCurrentPrice() {
            if (InstrumentVm == null || InstrumentVm.Model == null) return;
            if (ExecutionRule.IsSell() && ExecutionRule.IsMarket() ||
                ExecutionRule.IsBuy() && ExecutionRule.IsPending()) {
                CurrentPrice = InstrumentVm.Model.Ask.Price;
                _updateAcion.Invoke();
            }
            else if (ExecutionRule.IsBuy() && ExecutionRule.IsMarket() ||
                     ExecutionRule.IsSell() && ExecutionRule.IsPending()) {
                CurrentPrice = InstrumentVm.Model.Bid.Price;
                _updateAcion.Invoke();
            }
        }

        protected override void OnDispose() {
            // Model is cleared first so handlers still in flight see null and return early; frozen
            // copies have no event manager, hence the check.
            Model = null;
            if (DomainEventManager != null) UnregisterEvents();
            base.OnDispose();
        }

        /// <summary>
        /// Raises each property that a PositionUpdatedEvent for this position can change.
        /// </summary>
        internal void InvalidateChangeableFields() {
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.Comment));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.OpenPrice));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.Comission));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.ExpiresAt));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.Lots));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.LotsFormatted));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.IsActive));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.ExecutionRuleInfo));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.StopLoss));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.TakeProfit));
            OnPropertyChanged(NotifyHelper.Name<ActivePositionViewModel>(x => x.OverNight));
        }

        /// <summary>
        /// Snapshot made from Model.Copy() and the current price; it receives no further events.
        /// </summary>
        public ActivePositionViewModel GetAsFrozen() {
            return new ActivePositionViewModel(InstrumentId, Model.Copy(), LotScale, LotFormat, InstrumentsVm,
                CurrentPrice);
        }
    }
}
