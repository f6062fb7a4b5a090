using System.ComponentModel;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// Notifications that a tool raises through its PropertyChanged event.
    /// </summary>
    internal static class ToolAction
    {
        internal static readonly PropertyChangedEventArgs MoveTool = new PropertyChangedEventArgs("MoveTool");
    }
}
