using System;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.MarketData;
using Client.ProgramSettings;

namespace Model.Client
{
    /// <summary>
    /// Makes the environment a program runs in: for the tester's preview, for an optimization run
    /// and for program management. The environment (its execution controller, tester quotes, trade
    /// and history processors) is the program runtime, which is not among the parts, so it cannot
    /// be made here.
    /// </summary>
    internal static class ReferenceLoaderFunctionType
    {
        internal static WindowFactoryFunctionType SortProcess(Guid instrumentId, Period period, DateTime from, DateTime to,
            DeviceAttributeFunctionType instrumentsProcessor, IIndicatorsManager indicatorsManager, DriveLayoutFunctionType tradeProcessor,
            BitmapServiceFunctionType userProcessor, DeploymentResolverFunctionType repository, IProgramSettings programSettings, bool isAsk)
        {
            throw NoRuntime();
        }

        internal static WindowFactoryFunctionType ClearSymbol(Guid instrumentId, Period period, DateTime from, DateTime to, DateTime testTo,
            decimal balance, bool isOptimization, PositionTradeFilter positionTradeFilter, ModelingType modelingType, int spread,
            bool isDynamicSpread, bool isRealSpread, Period[] periods, DeviceAttributeFunctionType instrumentsProcessor,
            IIndicatorsManager indicatorsManager, DriveLayoutFunctionType tradeProcessor, BitmapServiceFunctionType userProcessor,
            DeploymentResolverFunctionType repository, Action doEvents, IProgramSettings programSettings, int historyDepth, bool isAsk,
            Action onStopped, ExecutionMode executionMode)
        {
            throw NoRuntime();
        }

        internal static WindowFactoryFunctionType ShowResource(Guid instrumentId, Period period, MemorySetFunctionType eventManager,
            DeviceAttributeFunctionType instrumentsProcessor, DriveLayoutFunctionType tradeProcessor, DeploymentQueueFunctionType historyProcessor,
            GarsaVik.Model.Client.Chart.IBarSeriesFactory barSeriesFactory, DatabaseCollectionFunctionType systemLog,
            ComponentSerializerFunctionType chartsManager, BitmapServiceFunctionType userProcessor, DialogFactoryFunctionType repository,
            IProgramSettings programSettings)
        {
            var chart = chartsManager.PublishProject(Guid.Empty);
            chart.SetInstrument(instrumentId, period, GarsaVik.Model.MarketData.PriceType.Bid);
            var dataProvider = new DatabaseFactoryFunctionType(eventManager, tradeProcessor, historyProcessor, systemLog, instrumentsProcessor,
                () => userProcessor.GetServerTime(), barSeriesFactory, ExecutionMode.BarEnd);
            return new ProgramEnvironment(instrumentId, period, chart, chart.BarSeries, new LiveExecutionController(eventManager), dataProvider, null,
                tradeProcessor, historyProcessor, systemLog, eventManager, eventManager, instrumentsProcessor, chartsManager);
        }

        private static NotSupportedException NoRuntime()
        {
            return new NotSupportedException("The program runtime that makes a program's environment is not part of this build.");
        }
    }
}
