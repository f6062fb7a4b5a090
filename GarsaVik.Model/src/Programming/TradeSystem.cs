/*
 * Base class for trading strategies, driven by the host through Init and then by main-series
 * updates. Init stores the trade, connection and execution dependencies, subscribes to connection
 * and position events, tags the trade provider with the strategy id and name, builds the
 * parameters and creates the action pools. Each series update that passes the status and
 * connection checks queues the parameterless Init once, NewQuote every time, and NewBar when the
 * bar range grows. Connection changes go through their own queue, position changes run directly,
 * and disposal runs Deinit before it unsubscribes.
 */
using System;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.ProgramManagement.Properties;
using GarsaVik.Model.Client.Development.ProgramManagement.Trade;
using GarsaVik.Model.Client.Development.Threading;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Metadata;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Model.Programming
{
    public class TradeSystem : ProgramBase
    {
        #region Private fields

        /// <summary>
        /// Created at construction and kept for the object's lifetime; unlike the bar and quote
        /// pools, it does not depend on ExecutionMode.
        /// </summary>
        private readonly IActionPool _connectPool = new QueueActionPool();

        private bool _isInitialized;
        /// <summary>
        /// Highest range end seen so far. The first update only records it; for example To = 100 is
        /// stored with no NewBar, and a later To = 101 queues NewBar and stores 101.
        /// </summary>
        private int _lastBarIndex;
        private IExecutionController _executionController;
        private IActionPool _initPool, _newBarPool, _newQuotePool;
        private IConnectionProvider _connectionProvider;
        #endregion

        #region Ctor

        protected TradeSystem() { }

        #endregion

        #region Public properties

        [Intellisense(false)]
        public TradeSystemInfo Info { get; private set; }

        protected ITrade Trade { get; private set; }
        protected ExecutionMode ExecutionMode { get; private set; }

        protected bool IsConnected
        {
            // Valid only after Init has set _connectionProvider.
            get { return _connectionProvider.IsConnected; }
        }

        #endregion

        #region Public methods

        protected virtual void NewBar()
        {
        }

        protected virtual void NewQuote()
        {
        }

        protected virtual void ConnectionChanged()
        {
        }

        protected virtual void PositionChanged(IPosition position, ModificationType type)
        {
        }
        
        [Intellisense(false)]
        public void Init(
            TradeSystemInfo tradeSystemInfo,
            IBarSeries barSeries,
            ITools tools,
            IProgramDataProvider dataProvider,
            Client.Development.Indicators.IIndicatorsManager indicatorsManager,
            IExecutionController executionController,
            IChart chart)
        {
            Info = tradeSystemInfo;
            InitDependencies(barSeries, tools, dataProvider, indicatorsManager, chart);

            Trade = dataProvider.TradeProvider;
            ExecutionMode = dataProvider.ExecutionMode;
            _executionController = executionController;
            _connectionProvider = dataProvider.ConnectionProvider;
            _connectionProvider.ConnectionChanged += ConnectionProviderOnConnectionChanged;

            ((ITradeProvider)Trade).StrategyId = Info.Id;
            ((ITradeProvider)Trade).StrategyName = Info.Name;
            ((ITradeProvider)Trade).PositionChanged += TradeSystemPositionChanged;

            // Must follow the assignment of Info, because it copies Info.Properties and
            // Info.ParametersGroups.
            InitProperties();

            _initPool = new SyncActionPool();
            _newBarPool = CreateActionPool();
            _newQuotePool = CreateActionPool();
        }

        public void InitProperties()
        {
            Properties = new ParameterCollection(Info.Properties, this);
            ParametersGroups = new ParametersGroups(Info.ParametersGroups);
        }

        public void InitParameterCollection(ParameterCollection other)
        {
            // Replaces only Properties, built from other and bound to this instance;
            // ParametersGroups stays as it was.
            Properties = new ParameterCollection(other, this);
        }

        private IActionPool CreateActionPool()
        {
            // BarEnd mode uses a synchronous pool for bar and quote callbacks; every other mode
            // uses a SingleActionPool.
            return ExecutionMode == ExecutionMode.BarEnd ? (IActionPool)new SyncActionPool() : new SingleActionPool();
        }

        #endregion

        #region Private methods

        #region Events

        internal override void OnMainSeriesChanged(IndexRange range)
        {
            base.OnMainSeriesChanged(range);

            // Callbacks fire only while the controller is Active and the connection is up; updates
            // arriving at other times are dropped, not deferred.
            if (_executionController.Status != ExecutionStatus.Active || !IsConnected)
                return;

            if (IsBuildingBarRange(range))
            {
                if (!_isInitialized)
                {
                    // The flag is set before queueing, so the parameterless Init is queued at most
                    // once per instance.
                    _isInitialized = true;
                    _initPool.Queue(() => SafeExecute(Init));
                }

                _newQuotePool.Queue(() => SafeExecute(NewQuote));

                if (_lastBarIndex < range.To)
                {
                    // Skipping the first recorded range means NewBar is raised only for bars that
                    // open after the strategy starts watching.
                    if (_lastBarIndex != 0)
                        _newBarPool.Queue(() => SafeExecute(NewBar));
                    _lastBarIndex = range.To;
                }
            }
        }

        private void ConnectionProviderOnConnectionChanged(object sender, EventArgs e)
        {
            if (_executionController.Status != ExecutionStatus.Active) return;
            _connectPool.Queue(() => SafeExecute(ConnectionChanged));
        }

        private void TradeSystemPositionChanged(object sender, Client.Development.ProgramManagement.Trade.PositionChangedEventArgs e)
        {
            // Unlike the other events, position changes are also delivered while Paused, and they
            // run straight away instead of going through a pool.
            if (_executionController.Status != ExecutionStatus.Active && _executionController.Status != ExecutionStatus.Paused) return;
            SafeExecute(() => PositionChanged(e.Position, e.Type));
        }
        #endregion

        [Intellisense(false)]
        protected sealed override void OnDispose()
        {
            // Deinit runs first, while the providers are still subscribed and set; the null checks
            // that follow cover disposal when Init was never called.
            SafeExecute(Deinit);

            if (_connectionProvider != null)
            {
                _connectionProvider.ConnectionChanged -= ConnectionProviderOnConnectionChanged;
            }
            if (Trade != null)
            {
                ((ITradeProvider)Trade).PositionChanged -= TradeSystemPositionChanged;
            }
            _executionController = null;
            base.OnDispose();
        }
		#endregion
	}
}
