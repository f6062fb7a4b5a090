/*
 * Keeps an indicator's output series in step with its main bar series. Recalculate works out which
 * bar indexes still need computing and records what is done in _calculatedRange. Calculate(from,
 * to) then runs the per-bar Calculate(index) on the caller's thread, on a single pool task, or
 * through a LIFO stack that one worker drains under _syncObj. Change notifications from the bar
 * series reset or extend the ranges and call Recalculate again. Init must run before the first
 * Recalculate, and IStateful saves and restores the section, period, parameters, series styles,
 * levels and scales.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.Reflection;
using GarsaVik.Model.Client.Utility;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Metadata;
using GarsaVik.Model.Programming.Chart;

namespace GarsaVik.Model.Programming.Indicators
{
	public class Indicator : ProgramBase, IStateful<IndicatorState>
	{
		/// <summary>
		/// Set once Recalculate has run the user Init hook; no shown code resets it.
		/// </summary>
		private bool _isInitialized;
		/// <summary>
		/// Lets Recalculate compute a range holding the still-building bar; set by main-series
		/// changes or when no range has been calculated yet.
		/// </summary>
		private bool _barsChanged;

		/// <summary>
		/// Snapshot of the main series period, instrument and price type, compared and refreshed by
		/// CheckCurrentChartChanged.
		/// </summary>
		private Period _lastBarSeriesPeriod;
		private Guid _lastBarSeriesInstumentId;
		private PriceType _lastPriceType;
		private Period? _displayedPeriod;
		private Guid _sectionId;

		private bool _isTester;
		/// <summary>
		/// Read and written only under a lock on _tasksStack; true while a worker is draining the
		/// stack.
		/// </summary>
		private bool _isCalculatingThreadInWork;
		/// <summary>
		/// One-shot flag set by the first tester Recalculate and consumed by the next
		/// Calculate(from, to).
		/// </summary>
		private bool _isTesterFirstCalc;

		protected Indicator()
		{
		}

		private readonly List<IndicatorLevel> _levels = new List<IndicatorLevel>();
		private IndicatorScale _scales = new IndicatorScale();
		
		/// <summary>
		/// Bar indexes already computed; Empty forces the next Recalculate to compute the whole
		/// requested range.
		/// </summary>
		private IndexRange _calculatedRange = IndexRange.Empty;
		/// <summary>
		/// Reused whenever Recalculate or PrepareForAccess is passed an empty range.
		/// </summary>
		private IndexRange _lastRequestedRange = IndexRange.Empty;
        /// <summary>
        /// Union of ranges computed since the last PrepareForAccess, which consumes and empties it.
        /// </summary>
        private IndexRange _changedRangeForAccess = IndexRange.Empty;

		/// <summary>
		/// Filled by CreateSeries so Clear and ClearAtIndex also reset series that are not visible.
		/// </summary>
		private readonly List<Action> _seriesClearActions = new List<Action>();
		private readonly List<Action<int>> _seriesClearValueActions = new List<Action<int>>();
		/// <summary>
		/// LIFO, so the most recently requested range is computed first.
		/// </summary>
		private readonly Stack<Task> _tasksStack = new Stack<Task>();
		/// <summary>
		/// Serializes the stack worker with single-bar calculations started by Recalculate.
		/// </summary>
		private readonly object _syncObj = new object();

		[Intellisense(false)]
		public IndicatorInfo Info { get; private set; }

		[Intellisense(false)]
		public IIndicatorSeries[] VisibleSeries { get; private set; }

		[Intellisense(false)]
		public IReadOnlyCollection<IndicatorLevel> Levels { get { return _levels; } }

		[Intellisense(false)]
		public IndicatorScale Scales { get { return _scales; } }

		[Intellisense(false)]
		public Guid SectionId
		{
			get { return _sectionId; }
			set
			{
			    _sectionId = value;
			    OnChanged();
			}
		}

		[Intellisense(false)]
		public Period? DisplayedPeriod
		{
			get { return _displayedPeriod; }
			set
			{
			    _displayedPeriod = value;
			    OnChanged();
			}
		}

		[Intellisense(false)]
		public bool IsInitialized { get { return _isInitialized; } }

		public bool IsInnerIndicator { get; set; }

		public virtual string Title
		{
			get { return Info.Name; }
		}

		/// <summary>
		/// Lookback in bars: Calculate widens its range by this on both sides, and Recalculate does
		/// nothing until the main series reaches this index.
		/// </summary>
		protected virtual int TotalPeriod { get { return 0; } }

		[Intellisense(false)]
		public int BarsCountToLoad
		{
			get { return TotalPeriod; }
		}

		/// <summary>
		/// When true, extending the range backwards recomputes the whole requested range instead of
		/// only the gap.
		/// </summary>
		protected virtual bool DependsOnPreviousData
		{
			get { return false; }
		}

		/// <summary>
		/// A negative index, null or empty bar, or stub bar counts as corrupted; for index &gt; 0
		/// every visible series copies the previous value, so an empty bar 10 gets series[10] =
		/// series[9] and the plot stays flat.
		/// </summary>
		protected bool IsCorruptedBar(int index)
		{
			if (index < 0)
				return true;

			if (Bars[index] == null || Bars[index].IsEmpty || IsStumb(index))
			{
				if (index > 0)
					foreach (var series in VisibleSeries)
					{
						if (series is IndicatorSeriesCrossDomain)
							((IndicatorSeriesCrossDomain)series).SetPreviosValue(index);
						else
							series[index] = series[index - 1];
					}
				return true;
			}
			return false;
		}

		protected virtual void Calculate(int fromIndex, int toIndex)
		{
			// Example: from 50, to 60, TotalPeriod 14 gives i from 36 to 74, capped at
			// Bars.Range.To; a negative start is harmless because IsCorruptedBar rejects negative
			// indexes.
			var task = new Task(() =>
			{
				var start = fromIndex - TotalPeriod;
				for (var i = start; i <= toIndex + TotalPeriod && i <= Bars.Range.To; ++i)
				{
					if (!IsCorruptedBar(i))
						Calculate(i);
				}
			});

			// After a parameter change the values are computed on the caller's thread before it
			// returns.
			if (ParametersChanged)
			{
				task.RunSynchronously();
			    return;
			}

		    // The first tester calculation skips the stack: an inverted or negative range is
		    // dropped, inner indicators compute inline and others on one pool task.
		    if (_isTesterFirstCalc)
		    {
		        _isTesterFirstCalc = false;

                if (fromIndex > toIndex || fromIndex < 0)
				    return;

			    if (IsInnerIndicator)
			    {
				    task.RunSynchronously();
			        return;
			    }
			    task.Start();

			    return;
			}

			// Every request is pushed, but a worker is started only if none is running, and the
			// flag is set inside the lock so two callers cannot both start one.
			lock (_tasksStack)
			{
				_tasksStack.Push(task);

				if (_isCalculatingThreadInWork
				    || _tasksStack.Count <= 0)
					return;

			    _isCalculatingThreadInWork = true;
			}
		    // The continuation runs only on a fault and clears the flag, so a failed worker does
		    // not block later requests.
		    Task.Factory
		        .StartNew(RunCalculatingTasksFromStack, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default)
		        .ContinueWith((t) => { lock (_tasksStack) { _isCalculatingThreadInWork = false; } }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.Current);
		}

		/// <summary>
		/// Pops and runs tasks one at a time until the stack is empty; the flag is cleared in the
		/// same lock as the empty check, so a push after that point starts a fresh worker.
		/// </summary>
		private void RunCalculatingTasksFromStack()
		{
			lock (_syncObj)
			{
				while (true)
				{
					Task task;
					lock (_tasksStack)
					{
						if (_tasksStack.Count == 0)
						{
							_isCalculatingThreadInWork = false;
							return;
						}
						task = _tasksStack.Pop();
					}
					// Each task is started and awaited here, so stacked ranges never run
					// concurrently.
					if (task != null && !task.IsCompleted)
					{
						task.Start();
						task.Wait();
					}
				}
			}
		}

		/// <summary>
		/// Per-bar hook called by Calculate(from, to) for each bar that is not corrupted; the
		/// default computes nothing.
		/// </summary>
		protected virtual void Calculate(int index)
		{
		}

		/// <summary>
		/// NaN and both infinities map to the default, e.g. 1.0 / 0 gives 0.
		/// </summary>
		protected double ValueOrDefault(double val, double defaultVal = 0d)
		{
			return (double.IsNaN(val) || double.IsInfinity(val))
						? defaultVal
						: val;
		}

	    /// <summary>
	    /// Registers the new series' clear actions so Clear empties it and ClearAtIndex resets it
	    /// to DefaultValue.
	    /// </summary>
	    protected ISeries<T> CreateSeries<T>()
	    {
	        var series = new DataSeries<T>();
            _seriesClearActions.Add(series.Clear);
            _seriesClearValueActions.Add((i) => ClearSeriesValue(series, i));

	        return series;
	    }

		/// <summary>
		/// Visible series are set to NaN, while series from CreateSeries are set to their
		/// DefaultValue.
		/// </summary>
		protected void ClearAtIndex(int index)
		{
			foreach (var series in VisibleSeries)
				if (!double.IsNaN(series[index]))
					series[index] = double.NaN;

			foreach (var action in _seriesClearValueActions)
				action(index);
		}

		EventHandler _styleChanged;

		[Intellisense(false)]
		public event EventHandler StyleChanged
		{
			add { _styleChanged += value; }

			remove { _styleChanged -= value; }
		}

		[Intellisense(false)]
		public void Init(IndicatorInfo indicatorInfo, IBarSeries barSeries, ITools tools, IProgramDataProvider dataProvider, IIndicatorsManager indicatorsManager, IChart chart)
		{
			_isTester = dataProvider.ExecutionMode == ExecutionMode.Tester;
			Info = indicatorInfo;
			InitDependencies(barSeries, tools, dataProvider, indicatorsManager, chart);
			InitProperties();
			foreach (var level in indicatorInfo.Levels)
			{
				level.Changed += LevelsChanged;
				_levels.Add(level);
			}
			_scales = new IndicatorScale();
			InitSeries();
			CheckCurrentChartChanged();
		}

		/// <summary>
		/// Recurses into child indicators and empties both ranges so the next Recalculate starts
		/// from scratch.
		/// </summary>
		[Intellisense(false)]
		public void Clear()
		{
			foreach (var indicator in CreatedIndicators)
				indicator.Clear();
			foreach (var series in VisibleSeries)
				series.Clear();
			foreach (var action in _seriesClearActions)
				action();

			_calculatedRange = IndexRange.Empty;
			_changedRangeForAccess = IndexRange.Empty;
		}

		[Intellisense(true)]
		public void ReInit()
		{
			Clear();
			Recalculate(IndexRange.Empty);
		}

		[Intellisense(false)]
		[System.Security.SecuritySafeCritical]
		public void Recalculate(IndexRange range)
		{
			// The user Init hook runs once, on the first Recalculate rather than in Init.
			if (!IsInitialized)
			{
				SafeExecute(Init);
				_isInitialized = true;
				// The first tester pass covers only the last two bars: To = 100 gives 99..100, and
				// To = 0 gives 0..0.
				if (_isTester)
				{
					_isTesterFirstCalc = true;
					var from = Bars.Range.To < 1 ? 0 : Bars.Range.To - 1;
				    var to = Bars.Range.To;
				    if (IsInnerIndicator)
				    {
				        SafeExecute(() =>
				        {
				            Calculate(from, to);
				        }); 
				        return;
				    }
					ReInit();
					return;
				}
			}

			// Not enough bars to cover the lookback yet.
			if (MainBarSeries.MaxRange.To < TotalPeriod)
				return;

			// If the main series no longer contains the computed range, or its period, instrument
			// or price type changed, values are discarded and this call computes nothing.
			if (!_calculatedRange.IsEmpty && !MainBarSeries.Range.IsIncludes(_calculatedRange) || CheckCurrentChartChanged())
			{
				Clear();
				return;
			}

			// Monthly charts always recompute the whole bar range.
			if (MainBarSeries.Period.Type == PeriodType.Month)
			{
				SafeExecute(() =>
				{
					Calculate(Bars.Range.From, Bars.Range.To);
				});
			}
			else
			{
				range = !range.IsEmpty ? range : _lastRequestedRange;
				var resetBaseSeriesCalc = false;
				// Starting from an empty range marks the bars as changed so a building-bar range
				// is not skipped during this pass.
				if (_calculatedRange.IsEmpty)
				{
					resetBaseSeriesCalc = true;
					_barsChanged = true;
				}

				_lastRequestedRange = range;

				if (range.IsEmpty)
					return;

				var rangeToCalc = new IndexRange(range.From, range.To);
				if (!_calculatedRange.IsEmpty)
				{
					// Already covered, unless the range touches the still-building bar.
					if (_calculatedRange.IsIncludes(range) && !IsBuildingBarRange(range))
						return;

					// Extending backwards: with 100..200 computed and a request for 90..150, the
					// gap of 10 is below the request length, so only 90..100 is computed and the
					// range becomes 90..200.
					if (range.From < _calculatedRange.From)
					{
						if (DependsOnPreviousData)
						{
							_calculatedRange = range;
							rangeToCalc = new IndexRange(_calculatedRange.From, _calculatedRange.To);
						}
						else if (_calculatedRange.From - range.From > range.Length)
						{
							_calculatedRange = range;
							rangeToCalc = new IndexRange(_calculatedRange.From, _calculatedRange.To);
						}
						else
						{
							rangeToCalc = new IndexRange(range.From, _calculatedRange.From);
							_calculatedRange = _calculatedRange.Expand(range.From);
						}
					}
					else if (range.To > _calculatedRange.To)
					{
						// Extending forwards follows the same rule: a gap longer than the request
						// restarts from the request, otherwise only the gap is computed.
						if (range.To - _calculatedRange.To > range.Length)
						{
							_calculatedRange = range;
							rangeToCalc = new IndexRange(_calculatedRange.From, _calculatedRange.To);

						}
						else
						{
							rangeToCalc = new IndexRange(_calculatedRange.To, range.To);
							_calculatedRange = _calculatedRange.Expand(range.To);
						}
					}
				}
				else
				{
					_calculatedRange = range;
				}

				// Both ranges are clipped to the main series' current bars.
				_calculatedRange = MainBarSeries.Range.Intersect(_calculatedRange);
				rangeToCalc = MainBarSeries.Range.Intersect(rangeToCalc);

				if (rangeToCalc.IsEmpty)
					return;

				// Ticks of the building bar are ignored unless the bars actually changed.
				if (IsBuildingBarRange(rangeToCalc) && !_barsChanged)
					return;

				// Child indicators are brought up to date first, with the range converted to their
				// own period, before this indicator reads them.
				foreach (var indicator in CreatedIndicators)
				{
					var convertedRange = TimeConverter.TransformRange(range, MainBarSeries.Period, indicator.MainBarSeries.Period);
					indicator.Recalculate(convertedRange);
				}

				// A single bar runs on a pool task under _syncObj, so it waits for any running
				// stack worker instead of interleaving with it.
				if (rangeToCalc.From == rangeToCalc.To)
				{
					SafeExecute(() => Task.Factory.StartNew(() => SafeExecute(() =>
					{
						lock (_syncObj)
						{
							if (!IsCorruptedBar(rangeToCalc.To))
								Calculate(rangeToCalc.To);
						}
					})));
				}
				else
				{
					SafeExecute(() => Calculate(rangeToCalc.From, rangeToCalc.To));
				}
				// Stays true only when this pass started from an empty range.
				_barsChanged = resetBaseSeriesCalc;
			    _changedRangeForAccess = _changedRangeForAccess.Expand(rangeToCalc);
			}
		}

	    [Intellisense(false)]
	    public void PrepareForAccess(IndexRange prepareRange)
	    {
            if (Info.IsBuiltIn && _changedRangeForAccess.IsEmpty)
                return;

            prepareRange = !prepareRange.IsEmpty ? prepareRange : _lastRequestedRange;
            var rangeToPrepare = prepareRange.Intersect(_changedRangeForAccess.ExpandBorders(TotalPeriod));
            if (!rangeToPrepare.IsEmpty)
                foreach( var series in VisibleSeries.OfType<IndicatorSeriesCrossDomain>())
                    series.PrepareForAccess(rangeToPrepare);
            _changedRangeForAccess = IndexRange.Empty;
	    }

        [Intellisense(false)]
		public void AddLevel(IndicatorLevel level)
		{
			_levels.Add(level);
			level.Changed += LevelsChanged;
			OnLevelsChanged();
		}

		[Intellisense(false)]
		public void RemoveLevel(IndicatorLevel level)
		{
			_levels.Remove(level);
			level.Changed -= LevelsChanged;
			OnLevelsChanged();
		}

		internal void OnStyleChanged()
		{
			if (_styleChanged != null)
				_styleChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Any change in a created series forces a full recompute.
		/// </summary>
		internal override void OnCreatedSeriesChanged(IBarSeries barSeries, IndexRange range)
		{
			base.OnCreatedSeriesChanged(barSeries, range);
			_calculatedRange = IndexRange.Empty;
			Recalculate(IndexRange.Empty);
		}

		/// <summary>
		/// An empty range or a changed chart clears, a change outside the building bar forces a
		/// full recompute (except for inner indicators), and anything else recomputes
		/// incrementally.
		/// </summary>
		internal override void OnMainSeriesChanged(IndexRange range)
		{
			base.OnMainSeriesChanged(range);
			_barsChanged = true;

			if (CheckCurrentChartChanged() || range.IsEmpty)
				Clear();

			else if (!IsBuildingBarRange(range) && !IsInnerIndicator)
			{
				_calculatedRange = IndexRange.Empty;
                _changedRangeForAccess = IndexRange.Empty;
				Recalculate(IndexRange.Empty);
			}

			else
			{
				// In the tester, new bars past the computed end force a full recompute when values
				// depend on previous data.
				if (_isTester && _calculatedRange.To < range.To && DependsOnPreviousData)
					_calculatedRange = IndexRange.Empty;
				Recalculate(range);
			}
		}

		internal override void OnIndicatorMainSeriesChanged(Indicator indicator, IndexRange range)
		{
			base.OnIndicatorMainSeriesChanged(indicator, range);
			_calculatedRange = IndexRange.Empty;
            _changedRangeForAccess = IndexRange.Empty;
			Recalculate(IndexRange.Empty);
		}

		/// <summary>
		/// Public instance members marked SeriesAttribute are paired by declaration order with
		/// Info.SeriesProperties. Built-in indicators expose the series directly, while others get
		/// a cross-domain wrapper created in the main app domain.
		/// </summary>
		private void InitSeries()
		{
			var seriesIndex = 0;
			var seriesList = new List<IIndicatorSeries>();
		    
			foreach (var seriesInfo in this.GetType().GetPropertyFieldsMarkedWith<SeriesAttribute, IIndicatorSeries>(BindingFlags.Instance | BindingFlags.Public))
			{
				var indicatorSeries = new IndicatorSeries((ParameterCollection) Info.Properties.Clone(), (SeriesProperties) Info.SeriesProperties[seriesIndex++].Clone(), Bars);
				indicatorSeries.Changed += SeriesChanged;
				seriesInfo.SetValue(this, indicatorSeries);

			    if (Info.IsBuiltIn)
			    {
			        seriesList.Add(indicatorSeries);
			    }
                else
			    {
			        var series = ActivatorEx.CreateInstanceAndUnwrap<IndicatorSeriesCrossDomain>(DataProvider.MainAppDomain, indicatorSeries, (Func<int, bool>) IsStumb);
			        seriesList.Add(series);
			    }
			}

			VisibleSeries = seriesList.ToArray();
		}

        /// <summary>
        /// In the tester, a stub bar that has a nonzero open and at least one tick is treated as a
        /// real bar.
        /// </summary>
        private bool IsStumb(int barIndex)
        {
            if (_isTester)
            {
                var bar = Bars[barIndex];
                if (bar != null && IsStumbBar(Bars[barIndex]) && Math.Abs(bar.Open) > double.Epsilon && bar.TickCount > 0)
                    return false;
            }
            return IsStumbBar(Bars[barIndex]);
        }

        /// <summary>
        /// Writes only when the value differs from the default, which avoids needless writes.
        /// </summary>
        private void ClearSeriesValue<T>(DataSeries<T> series, int index)
        {
            if (!series[index].Equals(series.DefaultValue))
                series[index] = series.DefaultValue;
        }

		private void InitProperties()
		{
			Properties = new ParameterCollection(Info.Properties, this);
            ParametersGroups = new ParametersGroups(Info.ParametersGroups);
		}

		/// <summary>
		/// Has a side effect: a detected change refreshes the snapshot, so a second call returns
		/// false until the chart changes again.
		/// </summary>
		private bool CheckCurrentChartChanged()
		{
			var isChanged = _lastBarSeriesPeriod != MainBarSeries.Period
				|| _lastBarSeriesInstumentId != MainBarSeries.InstrumentId
				|| _lastPriceType != MainBarSeries.PriceType;

			if (isChanged)
			{
				_lastBarSeriesPeriod = new Period(MainBarSeries.Period.Type, MainBarSeries.Period.Count);
				_lastBarSeriesInstumentId = MainBarSeries.InstrumentId;
				_lastPriceType = MainBarSeries.PriceType;
			}
			return isChanged;
		}

		private void OnLevelsChanged()
		{
			OnChanged();
		}

		private void LevelsChanged(object sender, EventArgs eventArgs)
		{
			OnLevelsChanged();
		}

		private void SeriesChanged(object sender, EventArgs e)
		{
			OnStyleChanged();
		}

        public void OnScaleChanged()
        {
            OnStyleChanged();
        }

        [Intellisense(false)]
		protected sealed override void OnDispose()
		{
			SafeExecute(Deinit);

			foreach (var level in _levels)
			{
				level.Changed -= LevelsChanged;
				if (!RemotingServices.IsTransparentProxy(level))
					level.Dispose();
			}

			Clear();

			foreach (var series in VisibleSeries)
			{
				var disposableSeries = series as IDisposable;
				if (disposableSeries != null)
					disposableSeries.Dispose();
			}

			_seriesClearActions.Clear();
			_seriesClearValueActions.Clear();

			base.OnDispose();
		}

		#region IStateful<IndicatorState> 

		[Intellisense(false)]
		void IStateful<IndicatorState>.SetState(IndicatorState state)
		{
			if (state == null)
				throw new ArgumentNullException("state");

			SectionId = state.IndicatorSectionId;

			// PeriodCount 0 means no displayed period, matching how GetState encodes null.
			if (state.PeriodCount != 0)
				DisplayedPeriod = new Period((PeriodType)state.Period, state.PeriodCount);

            if (state.Parameters != null)
            {
                if (Properties != null)
                    ((IStateful<ParameterState[]>)Properties).SetState(state.Parameters);
                else
                    Properties = new ParameterCollection(state.Parameters);
            }

		    if (state.Series != null && VisibleSeries != null)
		    {
                // If every visible series key appears in the state, styles are applied by
                // position; otherwise they are matched by key, where SingleOrDefault throws on
                // duplicate keys.
                if (VisibleSeries.All(s1 => state.Series.Any(s2 => s2.Key == s1.Properties.Key)))
                    for (var i = 0; i < state.Series.Length && i < VisibleSeries.Length; i++)
                        ((IStateful<SeriesState>)VisibleSeries[i].Properties).SetState(state.Series[i]);
                else
                    foreach (var series in VisibleSeries)
                    {
                        var seriesState = state.Series.SingleOrDefault(s => s.Key == series.Properties.Key);
                        if (seriesState != null)
                            ((IStateful<SeriesState>)series.Properties).SetState(seriesState);
                    }
		        
            }

			// Levels are always replaced; when levels are not allowed the indicator ends up with
			// none.
			foreach (var level in _levels)
				level.Changed -= LevelsChanged;
			_levels.Clear();

            if (Info.LevelsAllowed)
            {
                if (state.IndicatorLevels != null)
                {
                    var levels = state.IndicatorLevels.Select(s => new IndicatorLevel(s));
                    foreach (var level in levels)
                    {
                        level.Changed += LevelsChanged;
                        _levels.Add(level);
                    }
                }

                if (state.IndicatorScales != null)
                    _scales = new IndicatorScale(state.IndicatorScales.MaxScaleEnabled,
                                                 state.IndicatorScales.MinScaleEnabled, state.IndicatorScales.MaxScale, state.IndicatorScales.MinScale);
            }
            if (state.ParametersGroups != null)
                ParametersGroups = new ParametersGroups(state.ParametersGroups);
		}

		[Intellisense(false)]
		IndicatorState IStateful<IndicatorState>.GetState()
		{
		    var periodType = 0;
            var count = 0;
		    if (DisplayedPeriod != null)
		    {
		        periodType = (int) DisplayedPeriod.Value.Type;
		        count = DisplayedPeriod.Value.Count;
		    }
			return new IndicatorState
			{
                IndicatorInfoId = Info.Id,
                IndicatorSectionId = SectionId,
                PeriodCount = count,
                Period = periodType,
				Series = VisibleSeries.Select(series => ((IStateful<SeriesState>)series.Properties).GetState()).ToArray(),
				Parameters = ((IStateful<ParameterState[]>)Properties).GetState(),
				IndicatorLevels = Levels.Select(l => ((IStateful<IndicatorLevelState>)l).GetState()).ToArray(),
                IndicatorScales = ((IStateful<IndicatorScaleState>)Scales).GetState(),
                ParametersGroups = ParametersGroups.ToState()
			};
		}

		#endregion
		/// <summary>
		/// Replaces Properties with a collection built from another collection and bound to this
		/// indicator.
		/// </summary>
		public void InitParameterCollection(ParameterCollection other)
		{
			Properties = new ParameterCollection(other,this);
		}

	}
}
