/*
 * Shared base for position view models: it exposes a ClientPosition's fields for binding and for
 * the report and position-info interfaces, mostly as direct reads of the model. Subclasses set
 * CurrentPrice; each real change reruns the pending, stop-loss and take-profit checks through
 * ExecutionRuleMath and may raise IsPendingBeginExecute. The instrument view model is resolved by
 * id from the shared InstrumentsVm, and the validation helpers use its price power, so they need
 * that instrument to be available.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using GarsaVik.Client.LayoutControls.ComponentModel;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Model;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Mediation.Common;
using GarsaVik.Model.Client.MetaData;
using GarsaVik.Model.Client.Mediation.Common.Connections;
using GarsaVik.Model.Client.Mediation.Common.Market;
using GarsaVik.Model.Client.ProgramSettings.DomainSettings;
using GarsaVik.Model.Client.Programming;
using GarsaVik.Model.Client.Programming.Environment;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;

namespace GarsaVik.Client.ViewModel.Trade {
    public abstract class PositionViewModel : ViewModelBase<ClientPosition>, IReportPositionVm, IPositionInfo {
        private bool _isUIActive = true;
        private double _currentPrice;
        private InstrumentVm _instrumentVm;
        private bool _isPendingBeginExecute;
        protected readonly InstrumentsVm InstrumentsVm;
        protected readonly int LotScale;
        protected string _additionalComment;
        /// <summary>
        /// Starts true and the constructor sets it to false, which raises one change notification.
        /// </summary>
        private bool _isClosingProcess = true;
        protected readonly string LotFormat;

        protected PositionViewModel(Guid instrumentId, ClientPosition model, int lotsScale, string lotFormat, IDomainEventManager domainEventManager, InstrumentsVm instrumentsVm)
            : base(model, domainEventManager) {
            InstrumentId = instrumentId;
            LotScale = lotsScale;
            LotFormat = lotFormat;
            InstrumentsVm = instrumentsVm;
            StrategyId = Model.GetOrigin().StrategyId;
            IsClosingProcess = false;
            Model.DataChanged += ModelClientPositionDataChanged;
        }

        public int Number {
            get { return Model.Number; }
        }

        /// <summary>
        /// Looked up lazily and cached once found; while the lookup returns null it is retried on
        /// each read, and InstrumentsAddedEvent re-raises this property so bindings read it again.
        /// </summary>
        public InstrumentVm InstrumentVm {
            get { return _instrumentVm ?? (_instrumentVm = InstrumentsVm.GetInstrumentVm(InstrumentId)); }
        }

        public Guid InstrumentId { get; private set; }

        public string ExecutionRuleInfo {
            get { return ExecutionRule.ToString(); }
        }

        public int? MagicNumber {
            get { return Model.MagicNumber; }
        }

        public string PartiallyNumber {
            get { return Number.ToString(CultureInfo.InvariantCulture); }
        }

        public ExecutionRule ExecutionRule {
            get { return Model.ExecutionRule; }
        }

        public DateTime DateCreated {
            get { return Model.DateCreated; }
        }

        public decimal Lots {
            get { return Model.Lots; }
        }

        /// <summary>
        /// Equal values are ignored; a real change is raised and then checked against the pending,
        /// stop-loss and take-profit levels.
        /// </summary>
        public double CurrentPrice {
            get { return _currentPrice; }
            protected set {
                if (value.Equals(_currentPrice)) return;
                _currentPrice = value;
                OnPropertyChanged("CurrentPrice");
                OnCurrentPriceChanged();
            }
        }

        public int Pips {
            get { return Model.Pips; }
        }

        public DateTime? ExpiresAt {
            get { return Model.ExpiresAt; }
        }

        public decimal Profit {
            get { return Model.Total; }
        }

        public decimal Comission {
            get { return Model.Comission; }
        }

        public double StopLoss {
            get { return Model.StopLoss ?? 0; }
        }

        public double TakeProfit {
            get { return Model.TakeProfit ?? 0; }
        }

        /// <summary>
        /// Sign is inverted for display.
        /// </summary>
        public decimal OverNight {
            get { return Model.OverNight * -1; }
        }

        /// <summary>
        /// Example: extra comment X and model comment abc give "[X] abc"; only X gives "[X] "; both
        /// empty give an empty string.
        /// </summary>
        public string Comment {
            get {
                return string.IsNullOrEmpty(Model.Comment) && string.IsNullOrEmpty(_additionalComment)
                    ? string.Empty
                    : string.Format("{0}{1}", string.IsNullOrEmpty(_additionalComment) ? null : string.Format("[{0}] ", _additionalComment), Model.Comment);
            }
        }

        /// <summary>
        /// 2 for pending orders, 0 otherwise.
        /// </summary>
        public int DeferredOrder {
            get { return Model.IsPendingOrder() ? 2 : 0; }
        }

        public bool IsActive {
            get { return !Model.IsPendingOrder(); }
        }

        /// <summary>
        /// A view model whose model has been cleared counts as valid.
        /// </summary>
        public bool IsValid {
            get { return Model == null || Model.IsValid; }
        }

        public double OpenPrice {
            get { return Model.OpenPrice; }
        }

        /// <summary>
        /// LotFormat is spliced into a composite format item, so "0.00" shows 1.5 lots as 1.50
        /// under the current culture.
        /// </summary>
        public string LotsFormatted {
            get { return string.Format("{0:" + LotFormat + "}", Lots); }
        }

        public bool IsUIActive {
            get { return _isUIActive; }
            set {
                if (_isUIActive == value) return;
                _isUIActive = value;
                OnPropertyChanged("IsUIActive");
            }
        }

        public bool IsPendingBeginExecute {
            get { return _isPendingBeginExecute; }
            private set {
                if (_isPendingBeginExecute == value) return;
                _isPendingBeginExecute = value;
                OnPropertyChanged("IsPendingBeginExecute");
            }
        }

        public Guid? StrategyId { get; private set; }
        
        public bool IsClosingProcess {
            get { return _isClosingProcess; }
            set {
                _isClosingProcess = value;
                OnPropertyChanged("IsClosingProcess");
            }
        }

        private void OnCurrentPriceChanged() {
            CheckForOrderBeginExecute();
        }

        /// <summary>
        /// Uses a freeze level of 0. A pending order whose open price is no longer valid against
        /// the current price, or a market position whose set stop loss or take profit is no longer
        /// valid, is flagged as beginning to execute. This class only ever sets the flag to true.
        /// </summary>
        private void CheckForOrderBeginExecute() {
            if (ExecutionRule.IsPending()) {
                if (!ExecutionRuleMath.IsOpenPriceValid(OpenPrice, CurrentPrice, ExecutionRule, 0,
                    InstrumentVm.Model.PricePower)) {
                    IsPendingBeginExecute = true;
                    return;
                }
            }
            else {
                if (Model.StopLoss != null)
                    if (!ExecutionRuleMath.IsStopLossValid(StopLoss, CurrentPrice, ExecutionRule, 0, InstrumentVm.Model.PricePower))
                        IsPendingBeginExecute = true;

                if (Model.TakeProfit != null)
                    if (!ExecutionRuleMath.IsTakeProfitValid(TakeProfit, CurrentPrice, ExecutionRule, 0, InstrumentVm.Model.PricePower))
                        IsPendingBeginExecute = true;
            }
        }

        protected override void SubscribeToEvents() {
            base.SubscribeToEvents();
            DomainEventManager.Subscribe<InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        protected override void UnsubscribeFromEvents() {
            base.UnsubscribeFromEvents();
            DomainEventManager.Unsubscribe<InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        private void OnInstrumentsAdded(InstrumentsAddedEvent instrumentsAddedEvent) {
            OnPropertyChanged(NotifyHelper.Name<PositionViewModel>(x => x.InstrumentVm));
        }

        /// <summary>
        /// Clamps to the model's minimum stop loss when one is set: at least the minimum for buys,
        /// at most for sells. Example: minimum 1.1000 and stop loss 1.0950 give 1.1000 for a buy
        /// and keep 1.0950 for a sell.
        /// </summary>
        public double ValidateIpammStopLoss(double stopLoss, bool isBuy) {
            if (Model.MinStopLoss == null) return stopLoss;

            var slNormalizedValue = Model.MinStopLoss.Value;
            return isBuy ? (stopLoss >= slNormalizedValue ? stopLoss : slNormalizedValue)
                : (stopLoss <= slNormalizedValue ? stopLoss : slNormalizedValue);
        }

        /// <summary>
        /// Checked against the current price for market positions and against the open price for
        /// pending ones, with the given freeze level.
        /// </summary>
        public bool IsStopLossTakeProfitAllowed(double price, int freezeLevel, bool isStopLoss) {
            return isStopLoss
                ? ExecutionRuleMath.IsStopLossValid(price,
                    ExecutionRule.IsMarket() ? CurrentPrice : OpenPrice,
                    ExecutionRule, freezeLevel, InstrumentVm.Model.PricePower)
                : ExecutionRuleMath.IsTakeProfitValid(price,
                    ExecutionRule.IsMarket() ? CurrentPrice : OpenPrice,
                    ExecutionRule, freezeLevel, InstrumentVm.Model.PricePower);
        }

        /// <summary>
        /// Checked against the current price regardless of the execution rule.
        /// </summary>
        public bool IsOpenPriceAllowed(double price, int freezeLevel) {
            return ExecutionRuleMath.IsOpenPriceValid(price, CurrentPrice, ExecutionRule, freezeLevel, InstrumentVm.Model.PricePower);
        }

        public Guid ID {
            get {
                return Model.Id;
            }
        }

        // The close date and margin of the report positions (IOrder), read from the position.
        public DateTime DateClosed => Model.DateClosed;

        /// <summary>
        /// The setter writes straight through to the model.
        /// </summary>
        public decimal Margin { get => Model.Margin; set => Model.Margin = value; }

        /// <summary>
        /// Any model data change is reported only as a DateCreated change.
        /// </summary>
        private void ModelClientPositionDataChanged(object sender, EventArgs e) {
            OnPropertyChanged(NotifyHelper.Name<PositionViewModel>(x => x.DateCreated));
        }
    }
}
