/*
 * Declares the chart view manager used in program management, combining IChartViewManager and
 * IChartManager with a reference to the program management context.
 */
using System;
using System.ComponentModel;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Client.ViewModel.Chart
{
    public interface IManagementChartViewManager : IChartViewManager, INotifyPropertyChanged, IChartManager
    {
	    IProgramManagementContext ProgramManagementContext { get; }
        new global::Common.UI.TwoArgumentCommand<Guid, Period?> AdNewChartCommand { get; set; }
        new Guid DefaultInstrumentId { get; }
    }
}
