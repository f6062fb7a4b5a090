using System.ComponentModel.Composition;

namespace GarsaVik.Client.ViewModel.Programming.ToolBar
{
    /// <summary>
    /// Represents the programming toolbar in UI.
    /// </summary>
    [Export]
    public class ProgrammingToolBarViewModel : ViewModelBase
    {
    }
}
