using System;
using System.Linq;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.TradeSystems;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Collections;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace Model.Client
{
    /// <summary>
    /// The programs manager: the standard indicators, known by their type's GUID, and the indicators
    /// and trade systems whose binaries the user keeps, read again from the binaries store on every
    /// user change and written back on every change; and the indicators made from them on the
    /// program data provider.
    /// </summary>
    public class ProgramsManager : IProgramsManager
    {
        /// <summary>
        /// The id of the standard moving average.
        /// </summary>
        public static readonly Guid MovingAverageId = typeof(GarsaVik.Model.Programming.Indicators.Standard.MovingAverage).GUID;

        private readonly IBinariesRepository binaries;
        private readonly IdentityList<IndicatorInfo> indicatorInfos = new IdentityList<IndicatorInfo>(i => i.Id);
        private readonly IdentityList<TradeSystemInfo> tradeSystemInfos = new IdentityList<TradeSystemInfo>(i => i.Id);

        public ProgramsManager(IEventManager eventManager, ProgramDataProvider programEnvironmentFactory,
            IBinariesRepository binaries, IExampleSourceRepository examples)
            : this(eventManager, binaries)
        {
            DataProvider = programEnvironmentFactory;
        }

        protected ProgramsManager(IEventManager eventManager, IBinariesRepository binaries)
        {
            this.binaries = binaries;
            foreach (var type in typeof(Indicator).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(Indicator).IsAssignableFrom(t)
                                                                                 && t.IsDefined(typeof(IndicatorAttribute), false)))
                indicatorInfos.Add(new IndicatorInfo(type.GUID, true, type));
            eventManager.Subscribe<UserChangedEvent>(OnUserChanged);
        }

        /// <summary>
        /// The data provider the indicators are made on.
        /// </summary>
        protected IProgramDataProvider DataProvider { get; set; }

        public IReadOnlyKeyedList<IndicatorInfo> IndicatorInfos => indicatorInfos;

        public IReadOnlyKeyedList<TradeSystemInfo> TradeSystemInfos => tradeSystemInfos;

        public event EventHandler<IndicatorInfoUpdatedEventArgs> IndicatorInfoUpdated;

        public event EventHandler<TradeSystemInfoUpdatedEventArgs> TradeSystemInfoUpdated;

        public Indicator Create(Guid indicatorInfoId, IBarSeries barSeries, IChart chart)
        {
            var info = indicatorInfos[indicatorInfoId];
            var indicator = (Indicator)Activator.CreateInstance(ProgramFactory.FindType(info.TypeName, info.TypeAssemblyName));
            indicator.Init(info, barSeries, null, DataProvider, this, chart);
            return indicator;
        }

        /// <summary>
        /// An indicator that a program uses, made in the program's domain on the bars of the
        /// instrument and period, with the program's values for its parameters in their order.
        /// </summary>
        public Indicator GetIndicator(string typeName, AppDomain domain, Guid instrumentId, Period period, object[] values)
        {
            var info = indicatorInfos.First(i => i.TypeName == typeName);
            var indicator = ActivatorEx.CreateInstanceAndUnwrap<Indicator>(domain, info.TypeAssemblyName, info.TypeName);
            indicator.Init(info, DataProvider.BarSeriesFactory.Create(instrumentId, period, PriceType.Bid), null, DataProvider, this, null);
            for (var i = 0; i < values.Length; i++)
                indicator.Properties.Parameters[i].Value = values[i];
            return indicator;
        }

        public void UpdateIndicatorInfo(IndicatorInfo info, InfoUpdateType type)
        {
            if (type == InfoUpdateType.Delete)
            {
                RemoveIndicatorInfo(info);
                return;
            }
            var index = indicatorInfos.IndexOf(indicatorInfos[info.Id]);
            if (index < 0)
                indicatorInfos.Add(info);
            else
                indicatorInfos[index] = info;
            binaries.Update(info);
            IndicatorInfoUpdated?.Invoke(this, new IndicatorInfoUpdatedEventArgs(info, type));
        }

        public void RemoveIndicatorInfo(IndicatorInfo info)
        {
            indicatorInfos.Remove(indicatorInfos[info.Id]);
            var binary = binaries.FindBy(info);
            if (binary != null)
                binaries.Remove(binary);
            IndicatorInfoUpdated?.Invoke(this, new IndicatorInfoUpdatedEventArgs(info, InfoUpdateType.Delete));
        }

        public void UpdateTradeSystemInfo(TradeSystemInfo info, InfoUpdateType type)
        {
            if (type == InfoUpdateType.Delete)
            {
                RemoveTradeSystemInfo(info);
                return;
            }
            var index = tradeSystemInfos.IndexOf(tradeSystemInfos[info.Id]);
            if (index < 0)
                tradeSystemInfos.Add(info);
            else
                tradeSystemInfos[index] = info;
            binaries.Update(info);
            TradeSystemInfoUpdated?.Invoke(this, new TradeSystemInfoUpdatedEventArgs(info, type));
        }

        public void RemoveTradeSystemInfo(TradeSystemInfo info)
        {
            tradeSystemInfos.Remove(tradeSystemInfos[info.Id]);
            var binary = binaries.FindBy(info);
            if (binary != null)
                binaries.Remove(binary);
            TradeSystemInfoUpdated?.Invoke(this, new TradeSystemInfoUpdatedEventArgs(info, InfoUpdateType.Delete));
        }

        /// <summary>
        /// The programs of the user logged on replace those of the user before; the binaries store
        /// has already turned to the new user's folder. The standard indicators stay.
        /// </summary>
        private void OnUserChanged(UserChangedEvent message)
        {
            foreach (var info in indicatorInfos.Where(i => !i.IsBuiltIn).ToArray())
            {
                indicatorInfos.Remove(info);
                IndicatorInfoUpdated?.Invoke(this, new IndicatorInfoUpdatedEventArgs(info, InfoUpdateType.Delete));
            }
            foreach (var info in tradeSystemInfos.Where(i => !i.IsBuiltIn).ToArray())
            {
                tradeSystemInfos.Remove(info);
                TradeSystemInfoUpdated?.Invoke(this, new TradeSystemInfoUpdatedEventArgs(info, InfoUpdateType.Delete));
            }
            foreach (var binary in binaries.FindAll())
            {
                var indicator = binary as IndicatorBinary;
                if (indicator != null)
                {
                    indicatorInfos.Add(indicator.IndicatorInfo);
                    IndicatorInfoUpdated?.Invoke(this, new IndicatorInfoUpdatedEventArgs(indicator.IndicatorInfo, InfoUpdateType.Create));
                }
                else
                {
                    var tradeSystem = (TradeSystemBinary)binary;
                    tradeSystemInfos.Add(tradeSystem.TradeSystemInfo);
                    TradeSystemInfoUpdated?.Invoke(this, new TradeSystemInfoUpdatedEventArgs(tradeSystem.TradeSystemInfo, InfoUpdateType.Create));
                }
            }
        }
    }
}
