using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.TradeSystems;

namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    /// <summary>
    /// The programs known to the terminal: its indicators and its trade systems.
    /// </summary>
    public interface IProgramsManager : IIndicatorsManager, ITradeSystemsManager
    {
    }
}
