/*
 * Joins the indicator and trade-system view model managers and adds a Model of type
 * IProgramsManager.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Model.Client.Development.ProgramManagement;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    public interface IProgramsVmManager : IIndicatorsVmManager, ITradeSystemsVmManager
    {
		IProgramsManager Model { get; }
    }
}
