/*
 * Models a tradable instrument that holds its current ask and bid ticks and keeps per-side margin
 * and profit values worked out by TradeMath from those quotes. UpdateStub links the instrument to
 * others through the account base currency. It either picks a base instrument for a cross rate or
 * collects dependents that share its base currency, then recalculates both sides. After that,
 * UpdateQuote replaces one side's tick and recalculates margins and profits for this instrument
 * and its dependents. It then passes the new and previous ticks to the derived class through
 * EditDisk. The price scale fixes Point, PricePower and PriceFormat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.MarketData;
using Model.Properties;

namespace Model
{
    public abstract class Instrument : AggregateRoot, IPriceValues<Tick>
    {
        /// <summary>
        /// Per-side margin values, written only by UpdateMarginAndProfit and read by callers
        /// through Margins.
        /// </summary>
        private readonly PriceValues margins = new PriceValues();

        private readonly PriceValues profits = new PriceValues();

        protected Instrument(Guid id, string name, Currency baseCurrency, Currency counterCurrency,
            int priceScale,
            int lotPrecision,
            string description,
            int digits,
            IEventManager provider,
            double? ask = null, double? bid = null, double rate = 1, DateTime? serverDateTime = null, bool enabled = true, bool isActive = true)
            : base(id, provider, DialogStackFunctionType.versionList)
        {
            Name = name;
            BaseCurrency = baseCurrency;
            CounterCurrency = counterCurrency;
            // Must run before PriceFormat is built below, because that format reads PriceScale.
            SetPriceScale(priceScale);
            LotSize = lotPrecision;

            Description = description;
            // Starts empty so UpdateValuesWithDependents can loop over it before UpdateStub has linked any
            // dependents.
            DependentInstruments = new Instrument[0];

            // A missing server time falls back to the current UTC time, and missing ask or bid
            // prices become 0 through GetValueOrDefault.
            DateTime serverTime = serverDateTime.GetValueOrDefault(DateTime.UtcNow);
            Ask = new Tick(id, serverTime, PriceType.Ask, ask.GetValueOrDefault(), rate);
            Bid = new Tick(id, serverTime, PriceType.Bid, bid.GetValueOrDefault(), rate);
            PriceFormat = string.Format(Resources.PriceFormat, PriceScale);

            Number = digits;
            Enabled = enabled;
            IsActive = isActive;
            // Starts true; only UpdateStub clears it, when no base instrument for a cross rate can
            // be found.
            IsValid = true;
        }

        public string Name { get; private set; }

        public Currency BaseCurrency { get; private set; }

        public Currency CounterCurrency { get; private set; }

        /// <summary>
        /// Prices scale e.g. 5
        /// </summary>
        public int PriceScale { get; private set; }

        /// <summary>
        /// Price precision e.g. 0.00001
        /// </summary>
        public double Point { get; private set; }

        /// <summary>
        /// e.g. 100000
        /// </summary>
        public double PricePower { get; private set; }

        /// <summary>
        /// Amount precision e.g. 100000
        /// </summary>
        public int LotSize { get; protected set; }

        public Tick Bid { get; protected set; }

        public Tick Ask { get; protected set; }

        public string Description { get; private set; }

        public int Number { get; protected set; }

        public IPriceValues<decimal> Margins
        {
            get { return margins; }
        }

        public IPriceValues<decimal> Profits
        {
            get { return profits; }
        }

        /// <summary>
        /// Any value other than Ask returns Bid.
        /// </summary>
        /// <summary>
        /// The quotes by price side (the indexer under the name the callers use).
        /// </summary>
        public IPriceValues<Tick> Quotes => this;

        public void UpdateNumber(int number)
        {
            Number = number;
        }

        public Tick this[PriceType priceType]
        {
            get { return priceType == PriceType.Ask ? Ask : Bid; }
        }

        public Instrument[] DependentInstruments { get; private set; }

        public Instrument BaseInstrument { get; private set; }

        public InstrumentsDependency Dependency { get; private set; }

        public string PriceFormat { get; private set; }

        public bool Enabled { get; protected set; }

        public bool IsActive { get; protected set; }

        public bool IsValid { get; protected set; }

        /// <summary>
        /// Derives both the step and the multiplier from the scale, e.g. scale 3 gives Point 0.001
        /// and PricePower 1000; PriceFormat is set only in the constructor, so a later call leaves
        /// it unchanged.
        /// </summary>
        protected void SetPriceScale(int priceScale)
        {
            PriceScale = priceScale;
            Point = Math.Pow(10, -priceScale);
            PricePower = Math.Pow(10, priceScale);
        }

        protected virtual void UpdateStub()
        {
        }

        /// <summary>
        /// Recomputes this instrument's values for the tick's side first, then the same side for
        /// each dependent.
        /// </summary>
        private void UpdateValuesWithDependents(Tick value)
        {
            UpdateMarginAndProfit(value);
            foreach (Instrument dependentInstrument in DependentInstruments)
                dependentInstrument.UpdateMarginAndProfit(value);
        }

        /// <summary>
        /// Replaces both dependency links with the versionList values before the base class runs
        /// its own handling.
        /// </summary>
        protected override void HideXmlFile()
        {
            DependentInstruments = MenuItemListFunctionType.versionList;
            BaseInstrument = BuilderEditorFunctionType.versionList;
            base.HideXmlFile();
        }

        protected abstract void EditDisk(Tick newTick, Tick oldAsk = null, Tick oldBid = null);


        /// <summary>
        /// Order matters: margins and profits are refreshed before EditDisk, so the derived class
        /// already sees values based on the new tick.
        /// </summary>
        protected void CloneXmlFile(Tick value, Tick oldAsk = null, Tick oldBid = null)
        {
            UpdateValuesWithDependents(value);
            EditDisk(value, oldAsk, oldBid);
        }

        /// <summary>
        /// A tick of the instrument replaces the quote of its side; the margins and profits are
        /// then worked from it.
        /// </summary>
        public void UpdateQuote(Tick tick)
        {
            // Captured before the swap so EditDisk still receives the quotes that were replaced.
            var oldAsk = Ask;
            var oldBid = Bid;
            // Any type other than Ask replaces Bid.
            if (tick.Type == PriceType.Ask)
                Ask = tick;
            else
                Bid = tick;
            CloneXmlFile(tick, oldAsk, oldBid);
        }

        protected void UpdateMarginAndProfit(Tick value)
        {
            // Both values are computed for the tick's side only; the other side keeps its last
            // results.
            var margin = TradeMath.SplitAddin(this, value.Type);
            margins[value.Type] = margin;

            var profit = TradeMath.ReduceAssistant(this, value.Type);
            profits[value.Type] = profit;
        }

        /// <summary>
        /// Helps to determine preferred number of decimal digits for presenting rates in UI
        /// </summary>
        public void TestPane(int digits)
        {
            // Unlike UpdateNumber, which stores any value, a negative digit count is rejected
            // here.
            if (digits < 0)
                throw new ArgumentException(Resources.DigitsCannotBeLessThanZero);

            Number = digits;
        }

        public void UpdateStub<T>(IEnumerable<T> instruments, Guid baseCurrencyId)
            where T : Instrument
        {
            // Cross-rate case, where neither currency is the account base. Example with base USD
            // and instrument EUR/GBP: an EUR/USD instrument gives a CrossRateDirect link,
            // otherwise USD/EUR is looked up as CrossRateIndirect.
            if (BaseCurrency.Id != baseCurrencyId && CounterCurrency.Id != baseCurrencyId)
            {
                // Materialises the sequence once, reusing it when it is already an array, so the
                // two lookups below don't enumerate it twice.
                T[] instrumentsArray = instruments as T[] ?? instruments.ToArray();

                // SingleOrDefault throws if more than one instrument matches.
                T directCrossRateInstrument = instrumentsArray.SingleOrDefault(c => c.BaseCurrency == BaseCurrency && c.CounterCurrency.Id == baseCurrencyId);

                if (directCrossRateInstrument != null)
                {
                    Dependency = InstrumentsDependency.CrossRateDirect;
                    BaseInstrument = directCrossRateInstrument;
                }
                else
                {
                    Dependency = InstrumentsDependency.CrossRateIndirect;
                    BaseInstrument = instrumentsArray.SingleOrDefault(c => c.BaseCurrency.Id == baseCurrencyId && c.CounterCurrency == BaseCurrency);
                }

                // IsValid is cleared before throwing, so the instrument stays marked invalid after
                // the exception.
                if (BaseInstrument == null)
                {
                    IsValid = false;
                    throw new ArgumentException(string.Format(Resources.BaseInstrumentForCrossRateInstrumentCannotBeFound, Name, Ask.InstrumentId),
                        Resources.TelradexMessagesInstrumentsUnknownBaseInstrumentForCrossInstrument);
                }
            }
            else if (CounterCurrency.Id == baseCurrencyId)
            {
                // Checked before the Direct case, so an instrument whose currencies both match the
                // base is treated as Indirect. Example with base USD: EUR/USD collects the other
                // instruments whose base currency is its EUR, such as EUR/GBP, as dependents.
                Dependency = InstrumentsDependency.Indirect;
                DependentInstruments = instruments.Where(RebuildStore<T>).Cast<Instrument>().ToArray();
            }
            else if (BaseCurrency.Id == baseCurrencyId)
            {
                Dependency = InstrumentsDependency.Direct;
            }


            // Runs after the links are set, so both sides are recalculated for this instrument and
            // any dependents just collected; the virtual UpdateStub hook comes last.
            UpdateValuesWithDependents(Ask);
            UpdateValuesWithDependents(Bid);
            UpdateStub();
        }

        private bool RebuildStore<T>(T instrument)
            where T : Instrument
        {
            // Excludes this instrument itself and keeps only those sharing its base currency.
            return instrument != this && instrument.BaseCurrency == BaseCurrency;
        }
    }
}
