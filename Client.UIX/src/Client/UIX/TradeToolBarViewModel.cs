using System.ComponentModel.Composition;
using GarsaVik.Client.ViewModel;

namespace Client.UIX
{
    /// <summary>
    /// Represents the TradeToolBar in UI.
    /// </summary>
    [Export]
    public class TradeToolBarViewModel : ViewModelBase
    {
    }
}
