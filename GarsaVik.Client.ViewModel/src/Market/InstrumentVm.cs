/*
 * Presents one market instrument's live ask and bid for display. The constructor seeds prices and
 * time from the model and subscribes to quote events for its id. Each quote that changes a price
 * reloads it from the model, raises the digit and spread properties, and stamps the change time.
 * The OnPropertyChanged override turns each Ask or Bid assignment into a direction value against
 * the previous price, and UpdateAskBid, called from outside, clears that direction once
 * InstrumentUpdateInterval has passed. Bid quotes also widen the day's High/Low range, which
 * resets whenever Time moves to another day of the month.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using GarsaVik.Client.LayoutControls.ComponentModel;
using GarsaVik.Model;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Mediation.Common.Market;
using GarsaVik.Model.Client.ProgramSettings.DomainSettings;
using GarsaVik.Model.MarketData;
using NLog;

namespace GarsaVik.Client.ViewModel.Market {
    public sealed class InstrumentVm : ViewModelBase<Instrument> {
        /// <summary>
        /// Minimum time, 0.8 seconds, that a changed ask or bid keeps its direction value before
        /// UpdateAskBid clears it; it is a mutable static, so changing it affects every instance.
        /// </summary>
        public static TimeSpan InstrumentUpdateInterval = TimeSpan.FromSeconds(0.8);

        private DateTime _lastTime;
        private DateTime _lastAskTime;
        private DateTime _lastBidTime;

        private Double _ask;
        private Double _bid;
        private Double _high;
        private Double _low;

        private DateTime _previewDayTime;
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// -1 marks that no previous price has been seen yet, so the first comparison yields 0
        /// instead of a direction.
        /// </summary>
        private Double _lastAsk = -1;
        private Double _lastBid = -1;
        /// <summary>
        /// Set by each Ask or Bid assignment and cleared by UpdateAskBid once the interval has
        /// passed.
        /// </summary>
        private bool _isModifyAsk;
        private bool _isModifyBid;

        private int _askComparedValue;
        private int _bidComparedValue;
        private int _priceScale;

        public InstrumentVm(Instrument model, IDomainEventManager domainEventManager)
            : base(model, domainEventManager) {
            if (model == null)
                throw new NullReferenceException("Model is null");

            Ask = Model.Ask.Price;
            Bid = Model.Bid.Price;
            // Time is assigned before High and Low because its setter may reset them to sentinels
            // on a day change; the two lines below then overwrite them with the opening bid.
            Time = Model.Ask.Time > Model.Bid.Time ? Model.Ask.Time : Model.Bid.Time;

           
            High = Bid;
            Low = Bid;
           
            StringFormat = string.Format("F{0}", Model.PriceScale);
            PriceScale = Model.PriceScale;
            OnRegisterEvents();
        }

        /// <summary>
        /// Single shared placeholder returned by GetEmpty; it is built with no event manager, so it
        /// subscribes to no quotes and its prices stay as constructed.
        /// </summary>
        private static readonly InstrumentVm EmptyInstrument =
            new InstrumentVm(new ClientInstrument(Guid.NewGuid(), "", null, null, 5, 0, "Removed", -1, new DomainEventAggregator(), null, null, 0, null, true, true), null);

        /// <summary>
        /// The digit properties split the formatted price into everything but the last two
        /// characters, the second-to-last character and the last one. For example Ask 1.23456 with
        /// PriceScale 5 formats as "1.23456" and splits into "1.234", "5" and "6". The formatted
        /// string must be at least two characters long.
        /// </summary>
        public string FirstAsk {
            get {
                var srt = Ask.ToString(StringFormat);
                return srt.Substring(0, srt.Length - 2);
            }
        }

        public string SecondAsk {
            get {
                var srt = Ask.ToString(StringFormat);
                return srt.Substring(srt.Length - 2, 1);
            }
        }

        public string ThirdAsk {
            get {
                var srt = Ask.ToString(StringFormat);
                return srt.Substring(srt.Length - 1, 1);
            }
        }

        /// <summary>
        /// Same three-way split as the Ask digits, applied to Bid.
        /// </summary>
        public string FirstBid {
            get {
                var srt = Bid.ToString(StringFormat);
                return srt.Substring(0, srt.Length - 2);
            }
        }

        public string SecondBid {
            get {
                var srt = Bid.ToString(StringFormat);
                return srt.Substring(srt.Length - 2, 1);
            }
        }

        public string ThirdBid {
            get {
                var srt = Bid.ToString(StringFormat);
                return srt.Substring(srt.Length - 1, 1);
            }
        }

        public Guid Id {
            get { return Model.Id; }
        }

        public string Symbol {
            get {
                if (Model == null) return "";
                return Model.Name;
            }
        }

        public string Description {
            get {
                if (Model == null) {
                    _logger.Error("InstrumentVm: Model is null now.");

                    ClientLogger.LogStackTrace(_logger, "Full stack");

                    return "";
                }
                return Model.Description;
            }
        }
        
        /// <summary>
        /// The setter marks the ask as modified and raises a change even for an equal value; the
        /// OnPropertyChanged override then recomputes AskComparedValue against the previous ask.
        /// </summary>
        public Double Ask {
            get { return _ask; }
            set {
                _ask = value;
                _isModifyAsk = true;
                OnPropertyChanged();
            }
        }

        public Double Bid {
            get { return _bid; }
            set {
                _bid = value;
                _isModifyBid = true;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Direction of the last ask move as given by CompareTo: 1 up, -1 down, 0 unchanged or not
        /// yet known.
        /// </summary>
        public int AskComparedValue {
            get { return _askComparedValue; }
            set {
                _askComparedValue = value;
                OnPropertyChanged();
            }
        }

        public int BidComparedValue {
            get { return _bidComparedValue; }
            set {
                _bidComparedValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Every assignment goes through OnTimeChanged, so a time on a different day of the month
        /// resets High and Low.
        /// </summary>
        public DateTime Time {
            get { return _lastTime; }
            set {
                _lastTime = value;
                OnPropertyChanged();
                OnTimeChanged(_lastTime);
            }
        }

        /// <summary>
        /// Read from the model, not from the Ask/Bid fields. Example: PriceScale 5, ask 1.23456 and
        /// bid 1.23446 give 100000 × 0.0001 = 10.
        /// </summary>
        public Double Spread {
            get { return CalcSpread(Model); }
        }

        public String StringFormat { get; private set; }

        /// <summary>
        /// After ResetHighLow the field holds double.MinValue as a "no value yet" sentinel, which
        /// the getter reports as 0; Low does the same with double.MaxValue.
        /// </summary>
        public Double High {
            get {
                if (!double.MinValue.Equals(_high))
                    return _high;
                return 0;
            }
            private set {
                if (value.Equals(_high))
                    return;
                _high = value;
                OnPropertyChanged();
            }
        }

        public Double Low {
            get {
                if (!double.MaxValue.Equals(_low))
                    return _low;
                return 0;
            }
            private set {
                if (value.Equals(_low))
                    return;
                _low = value;
                OnPropertyChanged();
            }
        }

        public int OrderNumber {
            get { return Model.Number; }
            set {
                Model.UpdateNumber(value);
                OnPropertyChanged();
            }
        }

        public int PriceScale {
            get { return _priceScale; }
            set {
                if (_priceScale == value) return;
                _priceScale = value;
                OnPropertyChanged();
            }
        }

        private static double CalcSpread(Instrument model) {
            if (model == null || model.Ask == null || model.Bid == null) return 0;
            return System.Math.Pow(10, model.PriceScale) * (model.Ask.Price - model.Bid.Price);
        }

        /// <summary>
        /// The argument is compared with stamps taken from DateTime.UtcNow, so it should be a UTC
        /// time. Once an ask or bid changed more than InstrumentUpdateInterval ago, its direction
        /// is cleared and its change is raised again; the override then compares the price with
        /// itself and keeps the value at 0. The stamps start at DateTime.MinValue, so the
        /// modification set by the constructor is cleared on the first call.
        /// </summary>
        internal void UpdateAskBid(DateTime dateTime) {
            if (dateTime - _lastAskTime > InstrumentUpdateInterval && _isModifyAsk) {
                AskComparedValue = 0;
                _isModifyAsk = false;
                OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.Ask));
            }

            if (dateTime - _lastBidTime > InstrumentUpdateInterval && _isModifyBid) {
                BidComparedValue = 0;
                _isModifyBid = false;
                OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.Bid));
            }
        }
        /// <summary>
        /// Only widens the range: High can only rise and Low can only fall here.
        /// </summary>
        internal void UpdateHighLow(double hih, double low) {
            if (High < hih)
                High = hih;
            if (Low > low)
                Low = low;
        }
        private void OnRegisterEvents() {
            // Instances built without an event manager, such as the shared empty one, never
            // subscribe.
            if (DomainEventManager == null) return;
            DomainEventManager.Subscribe<global::Model.Client.QuoteChangedEvent<Instrument>>(Model.Id, OnBidAskChanged);
        }

        private void ResetHighLow() {
            High = Double.MinValue;
            Low = Double.MaxValue;
        }

        /// <summary>
        /// _previewDayTime starts at DateTime.MinValue, so the first time whose day is not 1 resets
        /// the range. Only the day of month is compared, so the same day number in another month
        /// does not reset it.
        /// </summary>
        private void OnTimeChanged(DateTime time) {
            if (_previewDayTime.Day != time.Day) {
                ResetHighLow();
            }
            _previewDayTime = time;
        }

        private void OnUnregisterEvents() {
            DomainEventManager.Unsubscribe<global::Model.Client.QuoteChangedEvent<Instrument>>(OnBidAskChanged);
        }

        private void OnBidAskChanged(global::Model.Client.QuoteChangedEvent<Instrument> e) {
            Time = e.Quote.Time;
            if (e.Quote.Type == PriceType.Ask) {
                // False only when the quote equals the current ask within Double.Epsilon, so any
                // real move passes. The new value is then read from Model.Ask rather than from the
                // quote, and the digit and Spread properties are raised so bound views refresh.
                if (System.Math.Abs(System.Math.Abs(e.Quote.Price - Ask) - Double.Epsilon) > Double.Epsilon) {
                    Ask = Model.Ask.Price;

                    OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.ThirdAsk));
                    OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.SecondAsk));
                    OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.FirstAsk));
                    OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.Spread));
                    
                    // Starts the interval that UpdateAskBid measures.
                    _lastAskTime = DateTime.UtcNow;
                }
            } else if (e.Quote.Type == PriceType.Bid) {
                var tempBid = e.Quote.Price;
                if (System.Math.Abs(System.Math.Abs(tempBid - Bid) - Double.Epsilon) > Double.Epsilon) {
                    Bid = Model.Bid.Price;

                    OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.ThirdBid));
                    OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.SecondBid));
                    OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.FirstBid));
                    OnPropertyChanged(NotifyHelper.Name<InstrumentVm>(x => x.Spread));

                    _lastBidTime = DateTime.UtcNow;
                }
                // Only bid quotes widen the day range; they compare against the raw fields, so
                // after a reset to the MinValue/MaxValue sentinels the first bid sets both High
                // and Low.
                if (tempBid > _high)
                    High = tempBid;
                if (tempBid < _low)
                    Low = tempBid;
            }
        }

        /// <summary>
        /// The base notification is raised first. For Ask and Bid the override then derives the
        /// direction from the previous price and stores the current one: previous ask 1.2000 then
        /// 1.2001 gives 1, then 1.1999 gives -1.
        /// </summary>
        protected override void OnPropertyChanged(
            [CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            switch (propertyName) {
                case "Ask":
                    AskComparedValue = _lastAsk == -1 ? 0 : Ask.CompareTo(_lastAsk);
                    _lastAsk = Ask;
                    break;
                case "Bid":
                    BidComparedValue = _lastBid == -1 ? 0 : Bid.CompareTo(_lastBid);
                    _lastBid = Bid;
                    break;
            }
        }

        /// <summary>
        /// Quote events are unsubscribed before the base disposal runs.
        /// </summary>
        protected override void OnDispose() {
            OnUnregisterEvents();
            base.OnDispose();
        }

        public override string ToString() {
            return Symbol;
        }

        /// <summary>
        /// Returns the same shared instance on every call.
        /// </summary>
        public static InstrumentVm GetEmpty() {
            return EmptyInstrument;
        }
    }
}
