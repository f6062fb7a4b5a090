using System;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Models
{
    /// <summary>
    /// The view model of the instruments' properties toolbar; the toolbar state disposes it when
    /// it is hidden.
    /// </summary>
    internal interface IStyleViewModel : IDisposable
    {
    }
}
