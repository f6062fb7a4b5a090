/*
 * Describes the state an optimization screen binds to: the selected program and the one being
 * optimized, and the test settings of dates, instrument, period, modeling type, spread options,
 * trade filter and balances. It also holds the parameter groups and the results list. One command
 * covers starting, stopping and clearing a run, while IsOptimizationInProgress and
 * CurrentIteration track progress and GetTotalIterationCount gives the run's size. A chosen result
 * goes on to testing through SendToTesting.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Market.Dictionary;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Client.ViewModel.Optimization
{
    public interface IOptimizationContext : INotifyPropertyChanged, INotifyPropertyChanging
    {
        IProgramInfoVm SelectedProgram { get; set; }
        IProgramInfoVm ProgramToOptimize { get; set; }

        ICommand StartStopClearCommand { get; }

        OptimizationEnvironmentVm ActualOptimizationEnvironment { get; }

        /// <summary>
        /// SelectedResult is read-only while SelectedData can be set; both hold an
        /// OptimizationResultData.
        /// </summary>
        ObservableCollection<OptimizationResultData> OptimizationResults { get; }
        OptimizationResultData SelectedResult { get; }
        bool ToolbarCommandType { get; }
        void SendToTesting(OptimizationResultData data);

        DateTime DateFrom { get; set; }
        DateTime DateTo { get; set; }
        Guid InstrumentId { get; set; }
        Period Period { get; set; }
        Model.Client.Development.Testing.MarketData.QuoteGeneration.ModelingType ModelingType { get; set; }
        int Spread { get; set; }
        bool IsDynamicSpread { get; set; }
        bool IsRealSpread { get; set; }
        PositionTradeFilter PositionTradeFilter { get; set; }
        /// <summary>
        /// The validity flag is settable on its own, beside InitialBalance and Balance as two
        /// separate integers.
        /// </summary>
        bool IsValidBalance { get; set; }
        int InitialBalance { get; set; }
        int Balance {get; set; }

        bool IsOptimizationInProgress { get; set; }

        OptimizationResultData SelectedData { get; set; }
        ParametersVmGroups ParametersGroups { get; }

        /// <summary>
        /// IterationsToRun and CurrentIteration are unsigned, so neither can be negative, while
        /// GetTotalIterationCount returns a signed int.
        /// </summary>
        uint IterationsToRun { get; set; }

        bool IsCheckedEvolutionAlgorithm { get; set; }

        uint CurrentIteration { get; set; }

        int GetTotalIterationCount();
    }
}
