using GarsaVik.Client.Contracts;

namespace Client.Contracts
{
    /// <summary>
    /// A pane or view model that is told where it is docked.
    /// </summary>
    public interface IDockPositionAware
    {
        ViewDockPosition DockPosition { get; set; }
    }
}
