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
    /// manager; a trade system needs the program runtime, which is not among the parts.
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
            throw new NotSupportedException("The program runtime that runs a trade system is not part of this build.");
        }
    }
}
