/*
 * Base class for indicators, trading systems and scripts that run against one main bar series.
 * InitDependencies must run before most other members, because they read the main series or the
 * data provider that it stores. When the main series prepares a range, extra series from
 * GetCustomSeries are prepared over the matching range. When the main series changes, the program
 * checks for an instrument change and recalculates inner indicators from GetIndicator. Both kinds
 * of object are held in concurrent bags until OnDispose unsubscribes and disposes them, and
 * SafeExecute routes exceptions from user code to SecurityExceptionOccurred or ErrorOccurred.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.Remoting;
using System.Security;
using System.Security.Permissions;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;

using GarsaVik.Model.Metadata;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;

using Model;

namespace GarsaVik.Model.Programming
{
	/// <summary>
	/// Класс, описывающий любую торговую систему, индикатор и скрипт.
	/// Как правило, от него лучше не наследоваться,
	/// лучше наследоваться от классов 
	/// <see cref="GarsaVik.Model.Programming.TradeSystem.TradeSystem"/>, 
	/// <see cref="GarsaVik.Model.Programming.Indicators.Indicator"/>, 
	/// <see cref="GarsaVik.Model.Programming.Scripts.Script"/>.
	/// </summary>
	public abstract class ProgramBase : Marshallable
	{
	    /// <summary>
	    /// Set only by InitDependencies and null until then, so Timeframe, Instrument, Bars and the
	    /// recalculation methods need that call first.
	    /// </summary>
	    private IBarSeries _mainBarSeries;
		private IBarSeriesFactory _seriesFactory;
		private ParameterCollection _properties;

        /// <summary>
        /// Filled by GetCustomSeries and never shrunk. Items are released only in OnDispose, and
        /// loops elsewhere iterate ToArray snapshots so additions can happen meanwhile.
        /// </summary>
        private readonly ConcurrentBag<IBarSeries> _createdSeries = new ConcurrentBag<IBarSeries>();
	    private readonly ConcurrentBag<Indicators.Indicator> _createdIndicators = new ConcurrentBag<Indicators.Indicator>();

		private readonly SeriesFunctions _series;
		private IIndicatorsManager _indicatorsManager;
		private IProgramDataProvider _dataProvider;
		private ILogProvider _logProvider;
		private IChart _chart;
        private ITools _tools;
        /// <summary>
        /// Last instrument seen by OnMainSeriesChanged. It starts null, so the first non-empty
        /// change always raises OnInstrumentChanged.
        /// </summary>
        private IInstrument _cachedInstrument;
        private ParametersLocalizer<StrategyResources> _localizer;
   		#region Constructor
		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
        [SecuritySafeCritical]
		protected ProgramBase()
		{
		    // The current AppDomain keeps a reference to this instance through this handler until
		    // OnDispose removes it.
		    AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
			_series = new SeriesFunctions(this);
			_localizer = new ParametersLocalizer<StrategyResources>();
		}
		#endregion
		#region Properties
        [Intellisense(false)]
		public ParameterCollection Properties
		{
			get
			{
				return _properties;
			}
			// The handler is detached from the previous collection so it no longer raises Changed.
			// The new value must be non-null or the subscription throws, and every assignment
			// raises Changed once.
			protected set
			{
				if (_properties != null)
				{
					_properties.Changed -= PropertiesChanged;
				}
				_properties = value;
				_properties.Changed += PropertiesChanged;
				OnChanged();
			}
		}
        [Intellisense(false)]
        public ParametersGroups ParametersGroups { get; protected set; }

		/// <summary>
		/// InitDependencies and GetIndicator set this flag, and OnDispose disposes the main series
		/// only when it is true.
		/// </summary>
		internal bool DisposeMainBarSeries { get; set; }
        internal IBarSeries MainBarSeries
        {
            get { return _mainBarSeries; }
        }
	    internal ConcurrentBag<Indicator> CreatedIndicators
	    {
            get { return _createdIndicators; }
	    }

		#endregion
		#region Protected Fields
		/// <summary>
		/// Таймфрейм, на котором работает программа.
		/// </summary>
		protected Period Timeframe
		{
			get
			{
				return MainBarSeries.Period;
			}
		}

		/// <summary>
		/// Инструмент, на котором работает программа.
		/// </summary>
		protected IInstrument Instrument
		{
			get
			{
				// The instrument is looked up by id on every read rather than cached.
				return Instruments[MainBarSeries.InstrumentId];
			}
        }

		/// <summary>
		/// Временной ряд с котировками.
		/// </summary>
        protected internal ISeries<Bar> Bars
		{
			get
			{
                return MainBarSeries;
			}
		}

		/// <summary>
		/// Рабочий торговый счет.
		/// </summary>
		protected IAccount Account
		{
			get
			{
				return DataProvider.Account;
			}
		}

		/// <summary>
		/// Торговые инструменты.
		/// </summary>
		protected IInstrumentCollection Instruments
		{
			get
			{
				return DataProvider.Instrumnents;
			}
		}

        /// <summary>
        /// Инструменты для торговли и построения графиков.
        /// </summary>
        protected ITools Tools
        {
            get
            {
                return _tools;
            }
        }

		/// <summary>
		/// Функции работы с временными рядами.
		/// </summary>
		protected ISeriesFunctions Series
		{
			get
			{
				return _series;
			}
		}

        /// <summary>
        /// Время, возвращаемое компьютером.
        /// </summary>
        protected DateTime Time
        {
            get
            {
                return DataProvider.TimeProvider.GetClientTime();
            }
        }
		protected DateTime ServerTime
		{
			get
			{
				// Only the Kind is set to Utc; the server time value itself is not converted.
				return DateTime.SpecifyKind(DataProvider.TimeProvider.GetServerTime(), DateTimeKind.Utc);
			}
		}
        internal IProgramDataProvider DataProvider
        {
            get { return _dataProvider; }
        }

		#endregion
		#region Virtual Functions
		/// <summary>
		/// Вызывается, когда необходимо выполнить начальную инициализацию.
		/// </summary>
		protected virtual void Init()
		{

		}

		/// <summary>
		/// Вызывается, когда необходимо выполнить деинициализацию.
		/// </summary>
		protected virtual void Deinit()
		{

		}
		/// <summary>
		/// Called when error occured while executing script code.
		/// </summary>
		/// <param name="ex"></param>
		protected virtual void ErrorOccurred(Exception ex)
		{

		}

		#endregion

        #region Help Functions
        /// <summary>
        /// Weighted with High 10, Low 6, Close 8 gives (10 + 6 + 16) / 4 = 8. A null or empty bar,
        /// or an unlisted mode, yields the Close of an empty bar.
        /// </summary>
        protected internal double GetPrice(Bar bar, PriceMode appliedPrice)
        {
            if (bar != null && !bar.IsEmpty)
            {
                switch (appliedPrice)
                {
                    case PriceMode.Close:
                        return bar.Close;
                    case PriceMode.Open:
                        return bar.Open;
                    case PriceMode.High:
                        return bar.High;
                    case PriceMode.Low:
                        return bar.Low;
                    case PriceMode.Median:
                        return (bar.High + bar.Low) / 2;
                    case PriceMode.Typical:
                        return (bar.High + bar.Low + bar.Close) / 3;
                    case PriceMode.Weighted:
                        return (bar.High + bar.Low + 2 * bar.Close) / 4;
                }
            }
            return Bar.GetEmptyBar().Close;
        }

        [SecuritySafeCritical]
        protected ISeries<Bar> GetCustomSeries(Guid instrumentId, Period period)
        {
            var permission = new PermissionSet(PermissionState.Unrestricted);
            // The unrestricted assert lets the factory and series calls succeed while the calling
            // program code runs with restricted permissions; it is reverted just before returning.
            permission.Assert();

            // The new series uses the price type of the main series.
            IBarSeries series = _seriesFactory.Create(instrumentId, period, MainBarSeries.PriceType);
            IBarSeries checkedSeries = series;
            var indicator = this as Indicator;
            // Indicators that are not built-in get the series wrapped in BarSeriesCrossDomain,
            // while other programs receive it directly.
            if (indicator != null && !indicator.Info.IsBuiltIn)
            {
                checkedSeries = new BarSeriesCrossDomain(series);
            }
            
            // The main range is converted into the new period, and its end is clipped to
            // MaxRange.To. For example, 100..250 with MaxRange.To 240 becomes 100..240, so
            // preparation never asks beyond available bars.
            var range = TimeConverter.TransformRange(MainBarSeries.Range, MainBarSeries.Period, checkedSeries.Period);
            range = range.To > checkedSeries.MaxRange.To ? new IndexRange(range.From, checkedSeries.MaxRange.To) : range;
            checkedSeries.PrepareRange(range);
            checkedSeries.BarsChanged += CreatedSeriesBarsChanged;

            // Registering the series lets OnMainBarSeriesPreparing keep it in step and OnDispose
            // release it.
            _createdSeries.Add(checkedSeries);

           CodeAccessPermission.RevertAssert();

           return checkedSeries;
        }

        [SecuritySafeCritical]
        protected TIndicator GetIndicator<TIndicator>(Guid instrumentId, Period period, params object[] values) where TIndicator : Indicator 
        {
            // Visible variant: the indicator is also added to the chart.
            return GetIndicator<TIndicator>(true, instrumentId, period, values);
        }

        [SecuritySafeCritical]
        protected TIndicator GetInvisibleIndicator<TIndicator>(Guid instrumentId, Period period, params object[] values) where TIndicator : Indicator
        {
            // Invisible variant: the indicator is calculated and tracked the same way but never
            // added to the chart.
            return GetIndicator<TIndicator>(false,instrumentId, period, values);
        }

        [SecuritySafeCritical]
        private TIndicator GetIndicator<TIndicator>(bool isVisible, Guid instrumentId, Period period, params object[] values) where TIndicator : Indicator
        {
            var permission = new PermissionSet(PermissionState.Unrestricted);
            permission.Assert();

            var type = typeof (TIndicator);
            // The manager resolves the indicator by the type's full name in the current AppDomain,
            // with values as its parameters. The cast on return assumes it yields a TIndicator.
            var indicator = _indicatorsManager.GetIndicator(type.FullName, AppDomain.CurrentDomain, instrumentId, period, values);

            var series = indicator.MainBarSeries;
            // Same period conversion and MaxRange clipping as in GetCustomSeries, applied to the
            // indicator's own series.
            var range = TimeConverter.TransformRange(MainBarSeries.Range, MainBarSeries.Period, series.Period);
            range = range.To > series.MaxRange.To ? new IndexRange(range.From, series.MaxRange.To) : range;
            series.PrepareRange(range);
            // IndicatorMainSeriesChanged later finds this indicator again by comparing this series
            // reference.
            series.BarsChanged += IndicatorMainSeriesChanged;
            // The inner indicator owns its series, so disposing it disposes that series too.
            indicator.DisposeMainBarSeries = true;
            indicator.IsInnerIndicator = true;
            // Registration makes OnMainSeriesChanged recalculate the indicator and OnDispose
            // remove and dispose it.
            CreatedIndicators.Add(indicator);
            if (isVisible)
            {
                AddToChart(indicator);
            }

            CodeAccessPermission.RevertAssert();

            return (TIndicator)indicator;
        }

        protected void Print(string s, params object[] parameters)
        {
            string format = s;
            // The message is first used as a key into the localizer. A non-empty localized text
            // replaces it as the format string, so placeholders in either text must match the
            // parameters or String.Format throws.
            string localizedFormat = _localizer.GetLocalizedValue(s);
            if (!String.IsNullOrEmpty(localizedFormat))
            {
                format = localizedFormat;
            }
            string str = String.Format(format, parameters);
           _logProvider.SendLog(str);

        }

		/// <summary>
		/// This and the three helpers below pass straight through to TimeConverter.
		/// </summary>
		protected int TimeToIndex(DateTime time, Period period)
        {
            return TimeConverter.DateTimeToIndex(time, period);
        }

        protected DateTime IndexToTime(int index, Period period)
        {
            return TimeConverter.IndexToDateTime(index, period);
        }

        protected IndexRange TransformRange(IndexRange range, Period period, Period targetPeriod)
        {
            return TimeConverter.TransformRange(range, period, targetPeriod);
        }

        protected int TransformIndex(int index, Period period, Period targetPeriod)
        {
            return TimeConverter.TransformIndex(index, period, targetPeriod);
        }

        #endregion

        #region Events
        [Intellisense(false)]
        public event EventHandler Changed;
        [Intellisense(false)]
        public event EventHandler<SecurityExceptionError> SecurityExceptionOccured;

        #endregion

        #region Initialization
        /// <summary>
        /// Sets up the program's dependencies and hooks into the main series. dataProvider must be
        /// non-null, since its factory and log provider are read here; a null barSeries leaves the
        /// events unsubscribed.
        /// </summary>
        internal void InitDependencies(IBarSeries barSeries,
            ITools tools,
            IProgramDataProvider dataProvider,
            IIndicatorsManager indicatorsManager,
            IChart chart)
        {
            _dataProvider = dataProvider;
            _mainBarSeries = barSeries;
            _tools = tools;
            _indicatorsManager = indicatorsManager;
            _seriesFactory = dataProvider.BarSeriesFactory;
            _logProvider = dataProvider.LogProvider;
            _chart = chart;
            if (MainBarSeries != null)
            {
                MainBarSeries.BarsPreparing += MainSeriesBarsPreparing;
                MainBarSeries.BarsChanged += MainSeriesBarsChanged;
                var indicator = this as Indicators.Indicator;
                // Every program except a built-in indicator disposes its main series. GetIndicator
                // later forces this to true for inner indicators.
                DisposeMainBarSeries = indicator == null || !indicator.Info.IsBuiltIn;
            }
        }

        internal void OnChanged()
        {
            // The handler is read into a local so it cannot become null between the check and the
            // call.
            EventHandler eh = Changed;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        public SecurityExceptionError SecurityExceptionOccurred { get; set; }
       
        /// <summary>
        /// Runs user code without letting exceptions escape: security errors are recorded, and all
        /// other errors are passed to ErrorOccurred.
        /// </summary>
        internal void SafeExecute(Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (SecurityException exc)
            {
                var type = GetType();

                // The trading-system flag checks only the immediate base type's full name,
                // case-insensitively, for "tradesystem".
                SecurityExceptionOccurred = new SecurityExceptionError(exc.Message,
                    exc.StackTrace, type.BaseType.FullName.ToLower().Contains("tradesystem"),
                    type.Name);
            }
            catch (Exception exception)
            {
                // Exceptions thrown by ErrorOccurred itself are swallowed, so SafeExecute never
                // rethrows.
                try
                {
                    ErrorOccurred(exception);
                }
                catch
                {
                }
            }
        }
		#endregion
        #region Recalculation functions

        internal bool IsBuildingBarRange(IndexRange range)
        {
            // True only for a non-empty one-bar range whose To equals the end of the main range,
            // that is, just the last bar.
            return range.IsEmpty == false && range.Length == 1 && range.To == MainBarSeries.Range.To;
        }

        [SecuritySafeCritical]
        internal virtual void OnMainBarSeriesPreparing(IndexRange range)
        {
            if (range.IsEmpty)
            {
                return;
            }
			// Series with the same instrument and period as the main series are skipped. The rest
			// get the range converted to their period.
			foreach (var createdSeries in _createdSeries.ToArray())
			{
                if (MainBarSeries.InstrumentId != createdSeries.InstrumentId ||
                     MainBarSeries.Period != createdSeries.Period)
				{
                    var transformedRange = TimeConverter.TransformRange(range, MainBarSeries.Period, createdSeries.Period);
					new PermissionSet(PermissionState.Unrestricted).Assert();
                    // Intersecting with MaxRange limits the request to bars the series can hold,
                    // and an empty intersection skips preparation.
                    var intersectedRange = createdSeries.MaxRange.Intersect(transformedRange);
				    if (!intersectedRange.IsEmpty)
				    {
                        createdSeries.PrepareRange(intersectedRange);
				    }
					CodeAccessPermission.RevertAssert();
				}
			}
        }

        internal virtual void OnMainSeriesChanged(IndexRange range)
        {
            // Nothing happens for an empty range or when the instrument id is not found in the
            // collection.
            if (range.IsEmpty || Instrument == null)
            {
                return;
            }

            // The comparison uses Equals against the cached instrument. Because the cache starts
            // null, the hook fires on the first real change and again whenever the instrument
            // differs.
            if (!Instrument.Equals(_cachedInstrument))
            {
                _cachedInstrument = Instrument;
                OnInstrumentChanged(_cachedInstrument);
            }
			foreach (var createdIndicator in CreatedIndicators.ToArray())
            {
                // Each inner indicator is recalculated over the range converted into its own
                // period.
                var transformedRange = TimeConverter.TransformRange(range, MainBarSeries.Period, createdIndicator.MainBarSeries.Period);
                createdIndicator.Recalculate(transformedRange);
            }

        }

        /// <summary>
        /// Hook for derived classes; empty here.
        /// </summary>
        internal virtual void OnInstrumentChanged(IInstrument instrument)
        {
        }

        /// <summary>
        /// Hook raised through CreatedSeriesBarsChanged with the series that sent the event.
        /// </summary>
        internal virtual void OnCreatedSeriesChanged(IBarSeries barSeries, IndexRange range)
        {
        }

        /// <summary>
        /// Hook raised through IndicatorMainSeriesChanged with the indicator that owns the changed
        /// series.
        /// </summary>
        internal virtual void OnIndicatorMainSeriesChanged(Indicator indicator, IndexRange range)
        {
        }

        [SecuritySafeCritical]
        private void AddToChart(Indicators.Indicator indicator)
        {
            if (_chart != null)
            {
                var permission = new PermissionSet(PermissionState.Unrestricted);
                permission.Assert();
                _chart.AddIndicator(indicator, false);
                // Only the last two indices are recalculated. MaxRange.To of 300 gives 299..300,
                // and 0 gives 0..0.
                var from = MainBarSeries.MaxRange.To >= 1 ? MainBarSeries.MaxRange.To - 1 : 0;
                var to = MainBarSeries.MaxRange.To;
                indicator.Recalculate(new IndexRange(from, to));
                CodeAccessPermission.RevertAssert();
            }
        }

        [SecuritySafeCritical]
        private void RemoveFromChart(Indicators.Indicator indicator)
        {
            if (_chart != null)
            {
                var permission = new PermissionSet(PermissionState.Unrestricted);
                permission.Assert();
                // Does nothing when the program has no chart.
                _chart.RemoveIndicator(indicator);
                CodeAccessPermission.RevertAssert();
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// An unhandled exception anywhere in the domain is reported to ErrorOccurred and then
        /// disposes this program. A non-Exception object arrives there as null.
        /// </summary>
        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                ErrorOccurred(e.ExceptionObject as Exception);
            }
            catch
            {
            }
            Dispose();
        }

        protected bool ParametersChanged { get; set; }

        private void PropertiesChanged(object sender, EventArgs eventArgs)
        {
            // The flag is true only while the Changed handlers run for a parameter change, so
            // handlers can tell this apart from other OnChanged calls.
            ParametersChanged = true;
            OnChanged();
            ParametersChanged = false;
        }

        private void MainSeriesBarsChanged(object sender, IndexRange e)
        {
            OnMainSeriesChanged(e);
        }

        private void MainSeriesBarsPreparing(object sender, IndexRange e)
        {
            OnMainBarSeriesPreparing(e);
        }
				
		private void CreatedSeriesBarsChanged(object sender, IndexRange e)
        {
			OnCreatedSeriesChanged((IBarSeries)sender, e);
        }

        private void IndicatorMainSeriesChanged(object sender, IndexRange e)
        {
            // Single throws if no registered indicator, or more than one, owns the sender series.
            var createdIndicator = CreatedIndicators.Single(i => ReferenceEquals(i.MainBarSeries, sender));
            OnIndicatorMainSeriesChanged(createdIndicator, e);
        }
        #endregion
    
        /// <summary>
        /// Null counts as a stub bar. So does a bar whose High, Low and Close all equal Open within
        /// Double.Epsilon, unless it is a BuildingBar.
        /// </summary>
        public static bool IsStumbBar(Bar bar)
        {
            if (bar == null)
            {
                return true;
            }
            if (Math.Abs(bar.Open - bar.Close) < Double.Epsilon &&Math.Abs(bar.Open - bar.High) < Double.Epsilon &&
                Math.Abs(bar.Open - bar.Low) < Double.Epsilon && !(bar is GarsaVik.Model.Client.MarketData.CreatorBar.BuildingBar))
            {
                return true;
            }

            return false;
        }

        [SecuritySafeCritical]
        [Intellisense(false)]
        protected override void OnDispose()
        {
            // Inner indicators are released before extra series and then the main series. A
            // RemotingException is ignored per item, so one unreachable object does not stop the
            // rest.
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
            foreach (var createdIndicator in _createdIndicators)
            {
                try
                {
                    RemoveFromChart(createdIndicator);
                    createdIndicator.MainBarSeries.BarsChanged -= IndicatorMainSeriesChanged;
                    createdIndicator.Dispose();
                }
                catch (RemotingException)
                {
                }
            }
            foreach (var createdSeries in _createdSeries)
            {
                try
                {
                    createdSeries.BarsChanged -= CreatedSeriesBarsChanged;
                    createdSeries.Dispose();
                }
                catch (RemotingException)
                {
                }
            }
            // Main series handlers are always detached, but the series is disposed only when
            // DisposeMainBarSeries is set.
            if (MainBarSeries != null)
            {
                MainBarSeries.BarsPreparing -= MainSeriesBarsPreparing;
                MainBarSeries.BarsChanged -= MainSeriesBarsChanged;
                if (DisposeMainBarSeries)
                {
                    MainBarSeries.Dispose();
                }
            }

            if (Properties != null)
                Properties.Dispose();
        }
	}
}
