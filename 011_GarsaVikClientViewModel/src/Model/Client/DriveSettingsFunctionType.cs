using System;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace Model.Client
{
    /// <summary>
    /// Makes the programs of a repository for an environment: an indicator through the indicators
    /// manager; a trade system from its type, initialised on the environment's bars, data and
    /// execution controller as the manager initialises an indicator.
    /// </summary>
    public sealed class DriveSettingsFunctionType
    {
        private readonly DialogFactoryFunctionType _repository;

        public DriveSettingsFunctionType(DialogFactoryFunctionType repository)
        {
            _repository = repository;
        }

        public Indicator SortProcess(IndicatorInfo info, IBarSeries barSeries, IChart chart, IProgramDataProvider dataProvider,
            IIndicatorsManager indicatorsManager)
        {
            return indicatorsManager.Create(info.Id, barSeries, chart);
        }

        public TradeSystem SortProcess(TradeSystemInfo info, IBarSeries barSeries, IChart chart, IProgramDataProvider dataProvider,
            IIndicatorsManager indicatorsManager, IExecutionController executionController)
        {
            var tradeSystem = (TradeSystem)Activator.CreateInstance(Type.GetType(info.TypeName + ", " + info.TypeAssemblyName, true));
            tradeSystem.Init(info, barSeries, null, dataProvider, indicatorsManager, executionController, chart);
            return tradeSystem;
        }
    }
}
