/*
 * Exposes commands that start and stop a trade system, and whether it is active.
 */
using System.Windows.Input;

namespace GarsaVik.Client.ViewModel.Chart
{
    public interface ITradeSystemManager
    {
        ICommand OnStopTradeSystem { get; }
        ICommand OnStartTradeSystem { get; }
        bool IsActive { get; }
    }
}
